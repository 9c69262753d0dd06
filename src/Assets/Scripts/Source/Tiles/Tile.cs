/// <summary>
/// Level tile kinds and a tile's display state. Host draws a Highlighted cell as ?.
/// </summary>
public enum Tile
{
  Ground, GroundDamaged, Water, WaterEdge, Entrance, Exit, WinExit,
  BarrierN, BarrierNE, BarrierE, BarrierSE, BarrierS, BarrierSW, BarrierW, BarrierNW,
}

public enum TileState
{
  Inactive,
  Active,
  Highlighted,
  Illegal,
}
