/*
 * Appends a direction suffix to the sprite name of every autotiling cell, based on which of its
 * four neighbours share its name. The neighbour bits are north 1, south 2, east 4 and west 8, and
 * their sum indexes the 16-entry suffix table, whose entries spell out the matching directions.
 * Autotile uses the table of the instance stored in Awake.
 */
using UnityEngine;

public class PCGAutotiler : MonoBehaviour
{
    #region Fields

    static PCGAutotiler _instance;

    [SerializeField]
    private string[] _suffixes = new string[] { "-c",   "-n",     "-s",   "-ns",       "-e",   "-ne",     "-se",  "-nse",      "-w",   "-nw",      "-sw",   "-nsw",    "-ew",    "-new",  "-sew",  "-nsew" };

    #endregion

    public static void Autotile(CellInfo[,] cells)
    {
        int w = cells.GetLength(0);
        int h = cells.GetLength(1);
        int[,] buffer = new int[w, h];

        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
            {
                CellInfo ci = cells[x, y];
                // Null cells and cells that do not autotile keep their sprite unchanged.
                if (ci == null || !ci.autotiles) continue;

                int count = getCount(cells, x, y);

                // The name is modified in place, so running Autotile twice on one grid appends a
                // second suffix. A cell matching its neighbours to the north and west gets 1+8=9,
                // which is "-nw".
                ci.sprite = ci.sprite + _instance._suffixes[count];
            }
    }

    /// <summary>
    /// Neighbours beyond the grid edge count as not matching. Every in-grid neighbour must be
    /// non-null because its name is read.
    /// </summary>
    static int getCount(CellInfo[,] cells, int x, int y)
    {
        int w = cells.GetLength(0);
        int h = cells.GetLength(1);

        string name = cells[x, y].name;

        int flag = 0;

        //check north
        if (y < h - 1 && cells[x, y + 1].name == name)
            flag += 1;

        //check south
        if (y > 0 && cells[x, y - 1].name == name)
            flag += 2;

        //check east
        if (x < w - 1 && cells[x + 1, y].name == name)
            flag += 4;

        //check west
        if (x > 0 && cells[x - 1, y].name == name)
            flag += 8;

        return flag;
    }

    #region Unity Methods

    void Awake()
    {
        _instance = this;
    }

    #endregion
}
