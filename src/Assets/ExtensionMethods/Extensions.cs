using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public static class Extensions
{
  /// <summary>
  /// Return the opposite of an input direction (North is opposite of South, etc.), and none if passed one
  /// </summary>
  /// <returns>The inverse.</returns>
  public static Dpad Inverse(this Dpad dir)
  {
    switch( dir )
    {
      case Dpad.East:
        return Dpad.West;
      case Dpad.West:
        return Dpad.East;
      case Dpad.North:
        return Dpad.South;
      case Dpad.South:
        return Dpad.North;
      default:
        return Dpad.Invalid;
    }
  }
  
  /// <summary>
  /// Convert a direction to deltas on the X and Y axis
  /// </summary>
  public static void DeltasFromDirection(this Dpad dir, out int x, out int y)
  {
    // North is +Y. Invalid and any unknown direction yield (0,0).
    switch ( dir )
    {
      case Dpad.East:
        x = 1;
        y = 0;
        break;
      case Dpad.West:
        x = -1;
        y = 0;
        break;
      case Dpad.North:
        x = 0;
        y = 1;
        break;
      case Dpad.South:
        x = 0;
        y = -1;
        break;
      default:
        x = 0;
        y = 0;
        break;
    }
  }

    /// <summary>
    /// Takes the angle of source minus dest and folds it into 0..π. Within tolerance radians of a
    /// diagonal (π/4 or 3π/4) the result is Invalid and isDpad is false. Example: source (10,0) and
    /// dest (0,0) give angle 0, so West. A dest with greater Y than source gives South.
    /// </summary>
    public static Dpad GetDPadDirectionToYInvertedWithTolerance(this Point source, Point dest, float tolerance, out bool isDpad)
  {
    isDpad = true;
    float xComp = (source.X - dest.X);
    float yComp = (source.Y - dest.Y);
    double angle = System.Math.Atan2(yComp, xComp);
    bool shouldNegate = angle < 0;

    if(shouldNegate)
      angle *= -1;

    if(angle < Mathf.PI/4f - tolerance)
      return Dpad.West;
    angle -= Mathf.PI/4f;
    if(angle < Mathf.PI/2f - tolerance && angle > tolerance)
      return shouldNegate ? Dpad.South : Dpad.North;
    angle -= Mathf.PI/2f;
    if(angle > tolerance)
      return Dpad.East;

    isDpad = false;
    return Dpad.Invalid;

  }
  /// <summary>
  /// Compute the Euclidean distance between the points
  /// </summary>
  public static double Distance(this Point source, Point dest)
  {
    // Axis-aligned pairs skip the square root and return the exact difference. (0,0) to (3,4)
    // takes the full path and gives 5.
    if (source.X == dest.X)
      return System.Math.Abs(source.Y - dest.Y);
    else if (source.Y == dest.Y)
      return System.Math.Abs(source.X - dest.X);

    // Otherwise compute the distance in a somewhat more complex way
    double x = (source.X - dest.X);
    double y = (source.Y - dest.Y);
    return System.Math.Sqrt(x*x + y*y);
  }
  
  /// <summary>
  /// Helper to change a color's alpha
  /// </summary>
  public static Color SetA(this Color color, float a)
  {
    return new Color(color.r, color.g, color.b, a);
  }

  /// <summary>
  /// Helper method to get a direction from an input event
  /// </summary>
  public static bool GetDirFromInput(this GUIAndInputManager.Event inputEvent, out Dpad dir, object payload)
  {
    // Start with a default
    dir = Dpad.North;
    // tile_clicked reports true but leaves dir at North. Any other unlisted event returns false,
    // also with dir North.
    bool found = false;

    switch (inputEvent)
    {
      case GUIAndInputManager.Event.tile_clicked:
        found = true;
        break;
      case GUIAndInputManager.Event.move_east:
        dir = Dpad.East;
        found = true;
        break;
      case GUIAndInputManager.Event.move_west:
        dir = Dpad.West;
        found = true;
        break;
      case GUIAndInputManager.Event.move_north:
        dir = Dpad.North;
        found = true;
        break;
      case GUIAndInputManager.Event.move_south:
        dir = Dpad.South;
        found = true;
        break;
    }
    
    return found;
  }
  
  /// <summary>
  /// Shuffle the first limit elements of a list in place, using the supplied random number generator
  /// </summary>
  public static void Shuffle<T>(this IList<T> list, int limit, System.Random rng)
  {
    // Fisher–Yates over indices 0..limit-1 only. limit must not exceed list.Count, and a limit of
    // 0 or 1 leaves the list unchanged.
    int n = limit;
    while (n > 1) 
    {
      n--;
      // Which variable we choose doesn't matter, might as well use the simple one
      int k = rng.Next(n + 1);
      T value = list[k];
      list[k] = list[n];
      list[n] = value;
    }
  }
}
