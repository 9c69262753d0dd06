/*
 * Converts design-time tile names into DesignTile values, and DesignTile values into the Tile used
 * for the map. StringToDesignTile builds its lookup once, on the first call, and reuses it
 * afterward. ToRegularTile collapses player, object, powerup, tutorial, wall and lower statue
 * tiles to Ground. It keeps water, barrier and stairs tiles as their matching Tile and turns
 * waterfall and statue-top tiles into BarrierN.
 */
using UnityEngine;

namespace Aura
{
  public static class DesignTileExtensionMethods
  {
    private static System.Collections.Generic.Dictionary<string, DesignTile> _mapping;

    public static DesignTile StringToDesignTile(this string name)
    {
      if (_mapping == null)
      {
        _mapping = new System.Collections.Generic.Dictionary<string, DesignTile>();
        // Casts each integer 0 through 98 to DesignTile and keys it by ToString(). An integer with
        // no named member is keyed by its digits, so an unnamed (DesignTile)98 is stored as "98".
        for (int ii = 0; ii < 99; ++ii)
        {
          DesignTile cur = (DesignTile) ii;
          _mapping.Add(cur.ToString(), cur);
        }
      }
      // Throws KeyNotFoundException for an unregistered name and ArgumentNullException for null.
      return _mapping[name];
    }

    public static Tile ToRegularTile(this DesignTile srcTile)
    {
      // Every DesignTile must be listed here, or it reaches the default and throws.
      switch( srcTile )
      {
        case DesignTile.Ground:
        case DesignTile.Wall:
        case DesignTile.AngryStatue:
        case DesignTile.Vase:
        case DesignTile.Barrel:
        case DesignTile.ExplodingVase:
        case DesignTile.Warrior:
        case DesignTile.Archer:
        case DesignTile.Wizard:
        case DesignTile.Player:
        case DesignTile.WallKnife:
        case DesignTile.WallHeart:
        case DesignTile.WallBomb:
        case DesignTile.WallTeleport:
        case DesignTile.Tutorial0:
        case DesignTile.Tutorial1:
        case DesignTile.Tutorial2:
        case DesignTile.Tutorial3:
        case DesignTile.Tutorial4:
        case DesignTile.Tutorial5:
        case DesignTile.Tutorial6:
        case DesignTile.Tutorial7:
        case DesignTile.Tutorial8:
        case DesignTile.Tutorial9:
        case DesignTile.PowerupHeart:
        case DesignTile.PowerupKnife:
        case DesignTile.PowerupHourglass:
        case DesignTile.PowerupBomb:
        case DesignTile.PowerupTeleport:
        case DesignTile.PowerupFreeze:
        case DesignTile.PowerupPossession:
        case DesignTile.Pool:
        case DesignTile.Chest:
        case DesignTile.UnholyAltar:
        case DesignTile.StatueBombLeft:
        case DesignTile.StatueBombRight:
        case DesignTile.StatueDefenseLeft:
        case DesignTile.StatueDefenseRight:
        case DesignTile.StatueEpicLeft:
        case DesignTile.StatueEpicRight:
        case DesignTile.StatueJumpLeft:
        case DesignTile.StatueJumpRight:
        case DesignTile.StatueKnifeLeft:
        case DesignTile.StatueKnifeRight:
        case DesignTile.StatueWeaponLeft:
        case DesignTile.StatueWeaponRight:
          // Each tile above sits on plain ground, so Chest, Warrior and Player all yield
          // Tile.Ground.
          return Tile.Ground;
        
        // Water, stairs and barrier tiles map to the Tile member with the same name.
        case DesignTile.Water:
          return Tile.Water;

        case DesignTile.BarrierW:
          return Tile.BarrierW;
        
        case DesignTile.BarrierE:
          return Tile.BarrierE;

        case DesignTile.BarrierNW:
          return Tile.BarrierNW;
        
        case DesignTile.BarrierNE:
          return Tile.BarrierNE;

        case DesignTile.BarrierSW:
          return Tile.BarrierSW;
        
        case DesignTile.BarrierSE:
          return Tile.BarrierSE;

        case DesignTile.BarrierS:
          return Tile.BarrierS;
        
        case DesignTile.BarrierN:
          return Tile.BarrierN;          
        
        case DesignTile.Exit:
          return Tile.Exit;
        
        case DesignTile.Entrance:
          return Tile.Entrance;
        
        case DesignTile.WinExit:
          return Tile.WinExit;
        
        // These doesn't make much sense at all but... lets just treat them like barriers
        case DesignTile.WaterfallLeft:
        case DesignTile.WaterfallRight:
        case DesignTile.StatueBombLeftTop:
        case DesignTile.StatueBombRightTop:
        case DesignTile.StatueDefenseLeftTop:
        case DesignTile.StatueDefenseRightTop:
        case DesignTile.StatueEpicLeftTop:
        case DesignTile.StatueEpicRightTop:
        case DesignTile.StatueJumpLeftTop:
        case DesignTile.StatueJumpRightTop:
        case DesignTile.StatueKnifeLeftTop:
        case DesignTile.StatueKnifeRightTop:
        case DesignTile.StatueWeaponLeftTop:
        case DesignTile.StatueWeaponRightTop:
          // Mapping to BarrierN makes TileExtensionMethods.IsBarrier true, so these tiles are
          // neither passable, jumpable nor bombable.
          return Tile.BarrierN;
        
        default:
          // Any unlisted value, including an unnamed integer from the lookup range, throws
          // ArgumentException.
          throw new System.ArgumentException("Cannot understand tile " + srcTile);
      }
    }
  }
}
