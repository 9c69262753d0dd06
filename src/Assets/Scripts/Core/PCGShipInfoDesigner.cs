/*
 * Serializable record of the game level and ship size, which PCGShipDesigner fills and
 * PCGShipLayoutDesigner reads; ToString feeds the layout log line.
 */
using System;

[Serializable]
public class PCGShipInfoDesigner
{
    #region Fields

    public int GameLevel;
    public int Width;
    public int Height;

    #endregion

    public override string ToString()
    {
        return string.Format("PCGShipInfoDesigner lvl:{0} w:{1} h:{2}", GameLevel, Width, Height);
    }
}
