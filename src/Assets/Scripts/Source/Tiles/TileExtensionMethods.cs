using System.Collections.Generic;

public static class TileExtensionMethods
{
  /// <summary>
  /// Return true if a tile can be "submerged" (water)
  /// </summary>
  public static bool IsSinkable(this Tile tile)
  {
    // Any tile whose enum name contains "Barrier" is excluded by name, so renaming tiles changes
    // this result. Water, WaterEdge, Exit and Entrance are also excluded; WinExit is not.
    return !(tile.ToString().Contains("Barrier") || tile == Tile.Water || tile == Tile.Exit || tile == Tile.WaterEdge || tile == Tile.Entrance);
  }

  /// <summary>
  /// Return true if a tile can be walked through by anyone
  /// </summary>
  public static bool IsPassable(this Tile tile)
  {
    return tile == Tile.Ground || tile == Tile.Exit || tile == Tile.WinExit || tile == Tile.GroundDamaged || tile == Tile.Entrance;
  }
  
  /// <summary>
  /// Can a tile have an explosion on it?
  /// </summary>
  public static bool IsBombable(this Tile tile)
  {
    // Every non-barrier tile, including water and stairs, can hold an explosion.
    return !IsBarrier(tile);
  }

  /// <summary>
  /// Return true if a tile can be jumped onto
  /// </summary>
  public static bool IsJumpable(this Tile tile)
  {
    return tile == Tile.Ground || tile == Tile.Water || tile == Tile.Exit || tile == Tile.WaterEdge || tile == Tile.GroundDamaged || tile == Tile.Entrance;
  }
  
  /// <summary>
  /// Return true if this tile doesn't block projectiles or hit actors other than the tile itself
  /// </summary>
  public static bool CanBeShotThrough(this Tile tile)
  {
    // Exit, Entrance and WinExit block shots even though they are passable.
    return tile == Tile.Ground || tile == Tile.Water || tile == Tile.WaterEdge || tile == Tile.GroundDamaged;
  }
  
  /// <summary>
  /// Return true if this tile can have an actor "pushed" onto it
  /// </summary>
  public static bool IsPushReceivable(this Tile tile)
  {
    return tile == Tile.Ground || tile == Tile.Water || tile == Tile.WaterEdge || tile == Tile.GroundDamaged;
  }

  public static bool ConsumesTile(this Tile tile)
  {
    return tile == Tile.Water || tile == Tile.WaterEdge;
  }

  public static bool TileKills(this Tile tile)
  {
    return tile == Tile.Water || tile == Tile.WaterEdge;
  }

  public static bool CanBeSlidOver( this Tile tile )
  {
    return tile == Tile.Ground || tile == Tile.GroundDamaged;
  }

  /// <summary>
  /// Return true if a tile is a barrier
  /// </summary>
  public static bool IsBarrier(this Tile tile)
  {
    return tile == Tile.BarrierW || tile == Tile.BarrierE || tile == Tile.BarrierN || tile == Tile.BarrierS
      || tile == Tile.BarrierNW || tile == Tile.BarrierNE || tile == Tile.BarrierSW || tile == Tile.BarrierSE;
  }

  /// <summary>
  /// Get the name the tile should have. Primarily used for sprite creation
  /// </summary>
  public static string Basename(this Tile tile)
  {
    switch (tile)
    {
      case Tile.Ground:
        return "ground";
      case Tile.GroundDamaged:
        return "ground_damaged";
      case Tile.Water:
        return "water";
      case Tile.Entrance:
        return "stairs_up";
      case Tile.Exit:
        return "stairs_down";
      case Tile.WaterEdge:
        return "water_border";
      case Tile.BarrierW:
        return "barrier_left";
      case Tile.BarrierE:
        return "barrier_right";
      case Tile.BarrierN:
        return "barrier_north";
      case Tile.BarrierS:
        return "barrier_south";
      case Tile.BarrierNW:
        return "barrier_northwest";
      case Tile.BarrierNE:
        return "barrier_northeast";
      case Tile.BarrierSW:
        return "barrier_southwest";
      case Tile.BarrierSE:
        return "barrier_southeast";
      case Tile.WinExit:
        return "win_exit"; 
      default:
        // Unlisted tiles throw, so each new Tile value needs a case here before sprites are built
        // for it.
        throw new System.ArgumentException("Do not know how to find filename for " + tile);
    }
  }

  /// <summary>
  /// Convert a string of the regular tile (Ground, Water) to a regular tile
  /// </summary>
  static System.Collections.Generic.Dictionary<string, Tile> _mapping;
  public static Tile StringToRegularTile(this string name)
  {
    // The map is built once on first use and reused for later calls.
    if (_mapping == null)
    {
      _mapping = new System.Collections.Generic.Dictionary<string, Tile>();
      // Caches the names of enum values 0..16 only; values outside that range are never found. Two
      // values with the same name would make Add throw.
      for ( int ii = 0 ; ii < 17 ; ++ii )
      {
        Tile cur = (Tile) ii;
        _mapping.Add(cur.ToString(), cur);
      }
    }
    // An unknown or wrongly cased name throws KeyNotFoundException.
    return _mapping[name];
  }
}
