using UnityEngine;

public static class DirectionHelpers
{
  /// <summary>
  /// Convert from two points to a direction
  /// </summary>
  public static Dpad DirFromCoords(int oldX, int oldY, int newX, int newY)
  {
    // The larger absolute change picks the axis, so (0,0) to (3,1) is East. Equal changes use the
    // X-first fallback, so (0,0) to (2,2) is also East; no movement gives Invalid.
    int xDelta = System.Math.Abs(newX - oldX);
    int yDelta = System.Math.Abs(newY - oldY);
    
    // If x got moved more, assume it happened along x
    if (xDelta > yDelta)
    {
      if (oldX < newX)
        return Dpad.East;
      else if (oldX > newX)
        return Dpad.West;
    }
    // If y got moved more, assume it happened along y
    else if (yDelta > xDelta)
    {
      if (oldY < newY)
        return Dpad.North;
      else if (oldY > newY)
        return Dpad.South;
    }
    else
      Log.Trace("True diagonal or center, makes no sense");

    // Fall back to the first axis that changed
    if (oldX < newX)
      return Dpad.East;
    else if (oldX > newX)
      return Dpad.West;
    else if (oldY < newY)
      return Dpad.North;
    else if (oldY > newY)
      return Dpad.South;
    else
      return Dpad.Invalid;
  }
  
  /// <summary>
  /// Map point to point moving in a direction
  /// </summary>
  public static void MovePointsInDirection(ref int x, ref int y, Dpad direction, int distance = 1)
  {
    // North is +Y. Invalid and unknown directions leave x and y unchanged, and a negative distance
    // moves the opposite way.
    switch (direction)
    {
      case Dpad.North:
        y += distance;
        break;
      
      case Dpad.South:
        y -= distance;
        break;
      
      case Dpad.West:
        x -= distance;
        break;
      
      case Dpad.East:
        x += distance;
        break;
    }
  }
}
