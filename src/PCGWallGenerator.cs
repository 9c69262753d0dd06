using UnityEngine;

/// <summary>
/// Turns empty cells that border filled ones into wall tiles. Only layer 0 is read and written.
/// </summary>
public class PCGWallGenerator : CommandMonoBehaviour
{

    private static PCGWallGenerator _instance;

    [SerializeField]
    private int[] _emptyTiles = { 0, 352 };
    [SerializeField]
    private int _wallTile = 2;

    /// <summary>
    /// AddWalls operates on the assumption that empty spots in tiles are surrounded on all sides by either walls or empty spots, and
    /// places walls wherever an empty space has at least one adjacent filled position.  
    /// </summary>
    /// <param name="tiles"></param>
    public static void AddWalls(int[,,] tiles)
    {
        int width = tiles.GetLength(0);
        int height = tiles.GetLength(1);

        bool[,] wallGrid = new bool[width, height];

        // Wall placement
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                if (isEmpty(tiles, x, y))
                {
                    int numAdjacent = adjacents(tiles, x, y);

                    // The upper bound leaves empty cells with all 8 neighbours filled untouched;
                    // e.g. a one-cell hole inside a room stays empty.
                    if (numAdjacent < 8 && numAdjacent > 0)
                    {
                        wallGrid[x, y] = true;
                    }
                }
            }
        }

        // this has to run on a separate iteration so that it doesn't influence the wallGrid
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                if (wallGrid[x, y])
                {
                    tiles[x, y, 0] = _instance._wallTile;
                }
            }
        }

    }


    private static int adjacents(int[,,] tiles, int x, int y)
    {
        int count = 0;
        int width = tiles.GetLength(0);
        int height = tiles.GetLength(1);

        for (int yy = y - 1; yy <= y + 1; yy++)
        {
            for (int xx = x - 1; xx <= x + 1; xx++)
            {
                if (xx == x && yy == y)
                {
                    continue;
                }

                // Neighbours outside the grid are skipped. An edge cell has at most 5 countable
                // neighbours and a corner cell 3.
                if (!(xx < 0 || yy < 0 || xx >= width || yy >= height))
                {
                    if (!(isEmpty(tiles, xx, yy)))
                    {
                        count++;
                    }
                }
            }
        }

        return count;
    }

    /// <summary>
    /// A cell is empty when its layer-0 value matches any entry of _emptyTiles.
    /// </summary>
    private static bool isEmpty(int[,,] tiles, int x, int y)
    {
        for (int i = 0; i < _instance._emptyTiles.Length; i++)
        {
            if (tiles[x, y, 0] == _instance._emptyTiles[i])
            {
                return true;
            }
        }

        return false;
    }

    private void Awake()
    {
        _instance = this;
    }
}
