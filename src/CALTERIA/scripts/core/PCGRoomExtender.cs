public static class PCGRoomExtender
{
    #region Methods

    /// <summary>
    /// Returns the largest x that holds a non-empty tile in the first layer.
    /// </summary>
    /// <param name="cells"></param>
    /// <returns></returns>
    public static int FindRightmostNonEmptyTile(int[,,] cells)
    {
        int w = cells.GetLength(0);
        int h = cells.GetLength(1);

        int furthest = 0;
        // Each row starts at the best column so far, skipping columns that cannot raise it. An
        // empty grid returns 0, the same as a tile only in column 0.
        for (int y = 0; y < h; y++)
            for (int x = furthest; x < w; x++)
            {
                if (cells[x, y, 0] != 0)
                    if (x > furthest)
                        furthest = x;
            }

        return furthest;
    }
    #endregion
}
