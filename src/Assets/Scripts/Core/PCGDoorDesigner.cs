/*
 * Cuts doors into a generated cell grid so that rooms connect to a neighbouring room on their Y -
 * 1 side and their X - 1 side. PlaceDoors is static but reads its tile ids from the scene instance
 * stored by Awake, so Awake must run first. For each room it picks a random starting column, then
 * a random starting row, on that edge. It walks along the edge with wraparound through cycle until
 * isInRoom reports another room two cells beyond the edge. There it writes a door tile with a
 * clear-floor tile on each side, giving at most one door per side per room, and stores the doors
 * back on the layout.
 */
using System.Collections.Generic;
using UnityEngine;

public class PCGDoorDesigner : MonoBehaviour
{
    #region Fields

    static PCGDoorDesigner _instance;

    [SerializeField]
    int _clearFloorTMXId = 1;

    [SerializeField]
    int _doorTMXId = 77;

    #endregion

    #region Unity Methods

    void Awake()
    {
        _instance = this;
    }

    #endregion

    /// <summary>
    /// Overwrites cells in place and replaces info.Doors. A room gets no door on a side when no
    /// cell two steps out from that side lies inside any room.
    /// </summary>
    public static void PlaceDoors(PCGShipInfoLayout info, CellInfo[,] cells)
    {
        List<PCGShipInfoLayout.Door> doors = new List<PCGShipInfoLayout.Door>();

        int clearTMX = _instance._clearFloorTMXId;
        int doorTMX = _instance._doorTMXId;

        // Determine the leftmost and furthest down rooms
        int furthestduduy = 0;
        int leftmostx = -1;
        for (int i = 0; i < info.Rooms.Length; i++)
        {
            PCGShipInfoLayout.Room r = info.Rooms[i];

            if (r.X < leftmostx || leftmostx == -1)
                leftmostx = r.X;

            if (r.Y > furthestduduy)
                furthestduduy = r.Y;
        }

        for (int q = 0; q < info.Rooms.Length; q++)
        {
            PCGShipInfoLayout.Room r = info.Rooms[q];

            //TOP door
            int cx = 0;
            bool cfound = false;

            //for each x...
            int dx = UnityEngine.Random.Range(r.X, r.X + r.Width);
            for (cx = r.X; cx < r.X + r.Width && !cfound; cx++)
            {
                // The probe is at Y - 2, one row beyond the door row Y - 1, and it must belong to
                // another room for the door to lead anywhere.
                if (isInRoom(info.Rooms, cells, dx, r.Y - 2))
                {
                    //if it's going to connect to something...
                    PCGShipInfoLayout.Door d = new PCGShipInfoLayout.Door { X = dx, Y = r.Y - 1 };
                    doors.Add(d);

                    // The cells on both sides of the door along Y become clear floor before the
                    // door tile itself is written. d.Y - 1 equals r.Y - 2, a cell inside the
                    // neighbouring room.
                    cells[d.X, d.Y + 1] = CellInfoFactory.CreateFromTmxId(clearTMX);
                    cells[d.X, d.Y - 1] = CellInfoFactory.CreateFromTmxId(clearTMX);
                    cells[d.X, d.Y] = CellInfoFactory.CreateFromTmxId(doorTMX);

                    //we're done
                    cfound = true;
                }
                else
                {
                    dx = cycle(dx, r.X, r.X + r.Width);
                }
            }

            //LEFT door
            cfound = false;
            // Same search along the X side. dy starts at a random row and cycle wraps it within
            // r.Y .. r.Y + Height - 1; cx is reused only as an iteration counter.
            int dy = UnityEngine.Random.Range(r.Y, r.Y + r.Height);
            int originalDy = dy;

            //for each y...
            cx = 0;
            for (; cx < r.Height && !cfound; cx++)
            {
                // Probes column r.X - 2 for another room; the door sits at r.X - 1, between the
                // two rooms.
                if (isInRoom(info.Rooms, cells, r.X - 2, dy))
                {
                    //if it's going to connect to something...
                    PCGShipInfoLayout.Door d = new PCGShipInfoLayout.Door { X = r.X - 1, Y = dy };
                    doors.Add(d);

                    cells[d.X - 1, d.Y] = CellInfoFactory.CreateFromTmxId(clearTMX);
                    cells[d.X + 1, d.Y] = CellInfoFactory.CreateFromTmxId(clearTMX);
                    cells[d.X, d.Y] = CellInfoFactory.CreateFromTmxId(doorTMX);

                    //we're done with the doors
                    cfound = true;
                }
                else
                {
                    dy = cycle(dy, r.Y, r.Y + r.Height);
                }
            }
        }

        // Replaces any doors already on the layout with the result of this pass.
        info.Doors = doors.ToArray();
    }

    /// <summary>
    /// Returns true when (x, y) lies in any room's half-open rectangle [X, X+Width) × [Y,
    /// Y+Height); the cells argument is not read. A room with X=1 and Width=5 contains x 1..5 but
    /// not 6.
    /// </summary>
    static bool isInRoom(PCGShipInfoLayout.Room[] rooms, CellInfo[,] cells, int x, int y)
    {
        
        for (int q = 0; q < rooms.Length; q++)
        {
            PCGShipInfoLayout.Room r = rooms[q];

            bool a = r.X <= x;
            bool b = r.Y <= y;
            bool c = r.X + r.Width > x;
            bool d = r.Y + r.Height > y;

            if (a && b && c && d)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Advances x by one and wraps to min when it reaches limit, so cycle(7, 3, 8) returns 3.
    /// </summary>
    static int cycle(int x, int min, int limit)
    {
        x++;
        if (x >= limit)
            x = min;
        return x;
    }
}
