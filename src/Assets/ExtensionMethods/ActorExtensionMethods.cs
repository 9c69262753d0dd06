using UnityEngine;

/// <summary>
/// Extension helpers that locate an actor relative to a point or read the cell it stands on.
/// </summary>
public static class ActorExtensionMethods
{
  /// <summary>
  /// Return true if this actor is in fact the player's actor
  /// </summary>
  public static bool IsPlayer(this Actor actor)
  {
    // Compares against ActorManager.Instance.Player, so the manager must already exist when this
    // is called.
    return ( actor == ActorManager.Instance.Player);
  }

  /// <summary>
  /// Computes the direction from the given point to the actor
  /// </summary>
  public static Dpad DirToActor(this Actor actor, int fromX, int fromY)
  {
    // X is tested before Y, so a diagonal offset resolves horizontally: actor (3,5) seen from
    // (1,9) gives East. Equal points give Invalid.
    if (actor.X > fromX)
      return Dpad.East;
    if (actor.X < fromX)
      return Dpad.West;
    if (actor.Y < fromY)
      return Dpad.South;
    if (actor.Y > fromY)
      return Dpad.North;
    return Dpad.Invalid;
  }

  /// <summary>
  /// Same X-before-Y rule, but pointing from the actor towards (x,y); North is increasing Y.
  /// </summary>
  public static Dpad DirectionToCoords(this Actor actor, int x, int y)
  {
    if (x < actor.X)
      return Dpad.West;
    if (x > actor.X)
      return Dpad.East;
    if (y < actor.Y)
      return Dpad.South;
    if (y > actor.Y)
      return Dpad.North;

    return Dpad.Invalid;
  }

  public static CellType CellType(this Actor actor)
  {
    return WorldHelpers.GetCellInfoAt(actor.X, actor.Y).CellType;
  }
}
