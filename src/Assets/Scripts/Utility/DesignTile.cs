/// <summary>
/// Tiles a level design can name: terrain, the player and enemies, objects, wall pickups, powerups,
/// eight barrier directions, waterfalls, four pieces for each of six statue kinds, and ten tutorial
/// markers. The Barrier names match those in Tile, but their values differ: BarrierN is 28 here and
/// 7 in Tile.
/// </summary>
public enum DesignTile
{
  Ground, Wall, Water, Pool, Entrance, Exit, WinExit, Player,
  AngryStatue, Vase, Barrel, ExplodingVase, Chest, UnholyAltar, Warrior, Archer, Wizard,
  WallKnife, WallHeart, WallBomb, WallTeleport,
  PowerupHeart, PowerupKnife, PowerupBomb, PowerupTeleport, PowerupHourglass, PowerupFreeze, PowerupPossession,
  BarrierN, BarrierNE, BarrierE, BarrierSE, BarrierS, BarrierSW, BarrierW, BarrierNW,
  WaterfallLeft, WaterfallRight,
  StatueBombLeft, StatueBombLeftTop, StatueBombRight, StatueBombRightTop,
  StatueDefenseLeft, StatueDefenseLeftTop, StatueDefenseRight, StatueDefenseRightTop,
  StatueEpicLeft, StatueEpicLeftTop, StatueEpicRight, StatueEpicRightTop,
  StatueJumpLeft, StatueJumpLeftTop, StatueJumpRight, StatueJumpRightTop,
  StatueKnifeLeft, StatueKnifeLeftTop, StatueKnifeRight, StatueKnifeRightTop,
  StatueWeaponLeft, StatueWeaponLeftTop, StatueWeaponRight, StatueWeaponRightTop,
  Tutorial0, Tutorial1, Tutorial2, Tutorial3, Tutorial4, Tutorial5, Tutorial6, Tutorial7, Tutorial8, Tutorial9,
}
