/*
 * Serializable result of a ship layout: rooms as rectangles with a function name, plus door cells.
 * PCGShipLayoutDesigner fills Rooms, PCGShipDesigner appends the bridge and engine room, and
 * PCGDoorDesigner fills Doors. isInRoom treats a room as covering X to X + Width - 1 and Y to Y +
 * Height - 1.
 */
using System;

[Serializable]
public class PCGShipInfoLayout
{
    #region Fields

    public Room[] Rooms;
    public Door[] Doors;

    #endregion

    [Serializable]
    public struct Room
    {
        
        #region Fields

        public int X;
        public int Y;
        public int Width;
        public int Height;
        public string Function;

        #endregion
        
        #region Unity Methods

        public override string ToString()
        {
            return string.Format("Room: {0},{1} WxH:{2},{3} Fn:{4}", X, Y, Width, Height, Function);
        }
        #endregion
    }

    [Serializable]
    public struct Door
    {
        #region Fields

        public int X;
        public int Y;

        #endregion
    }
}
