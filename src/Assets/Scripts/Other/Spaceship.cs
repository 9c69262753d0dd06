/*
 * Holds the grid of CellInfo produced by PCGManager and, in Start, creates one Cell view per
 * entry, linking data and view both ways before creating the initial carnage. GetCell never
 * returns null; out-of-range or empty positions get a shared outer-space CellInfo. The
 * fire-and-oxygen redraw event refreshes every cell's overlays. Awake prepares the shared fallback
 * cell and Start reads the grid, so the grid is unset until Start has run.
 */
using UnityEngine;

[System.Serializable]
public class Spaceship : CommandMonoBehaviour {

    [SerializeField] Transform _tilePrefab;

    /// <summary>
    /// Static and shared by all instances, and created by the first Awake; any change made to it
    /// shows up in every out-of-range read.
    /// </summary>
    static CellInfo _nullCell;

    GameObject _cellsAnchor;

    /// <summary>
    /// Indexed [x, y], so dimension 0 is the width.
    /// </summary>
    CellInfo[,] _cells;
    public int Width {
        get {
            // Throws a NullReferenceException until Start has assigned _cells.
            return _cells.GetLength (0);
        }
    }

    public int Height {
        get {
            return _cells.GetLength (1);
        }
    }

    public CellInfo GetCell(int x, int y) {
        if (x < 0 || y < 0)
            return _nullCell;
        if (_cells == null) {
            Log.Warning ("Spaceship cells are null");
            return _nullCell;
        }

        if (x >= _cells.GetLength (0) || y >= _cells.GetLength (1))
            return _nullCell;
        CellInfo ci = _cells[x, y];
        if (ci == null)
            return _nullCell;
        return ci;
    }

    /// <summary>
    /// Only cells that are on fire and have a view get animated; every other entry is skipped.
    /// </summary>
    public void ToggleAnimations () {
        if (_cells == null)
            return;
        int w = _cells.GetLength (0), h = _cells.GetLength (1);
        for (int y = 0; y < h; y++) {
            for (int x = 0; x < w; x++) {
                CellInfo ci = _cells [x, y];

                if (ci == null)
                    continue;
                if (ci.Fire != true)
                    continue;

                Cell cc = ci.Cell;
                if (cc == null)
                    continue;

                cc.AnimateFire ();
            }
        }

    }

    void Awake () {
        if (_nullCell == null)
            _nullCell = CellInfoFactory.CreateFromType (CellType.outerSpace);

        Subscribe<GameEventArgs> (MetagameEvents.RedrawFireAndOxygen, (_) => { onRedrawFireAndOxygen(); });

    }

    void Start () {
        Log.Trace ("Creating (Start-ing) spaceship now");
        _cellsAnchor = new GameObject ("Cells Anchor");
        _cellsAnchor.transform.parent = this.transform;

        // Only the array reference is stored, so this grid is the same object PCGManager holds.
        _cells = PCGManager.Instance.Cells;

        int w = _cells.GetLength (0), h = _cells.GetLength (1);
        for (int y = 0; y < h; y++) {
            for (int x = 0; x < w; x++) {

                GameObject cc = Instantiate (_tilePrefab).gameObject; // clones... Yep
                var cell = cc.GetComponent<Cell> ();
                CellInfo ci = _cells [x, y];
                cell.CellInfo = ci;
                // The back link lets the data side reach its view, as onRedrawFireAndOxygen does;
                // every entry must be non-null here.
                ci.Cell = cell;
                cell.Initialize (_cellsAnchor.transform, x, y, ci);
            }
        }

        // Runs only after every cell has a view.
        CarnageHelpers.CreateInitialCarnage ();
    }

    void onRedrawFireAndOxygen () {
        int w = _cells.GetLength (0), h = _cells.GetLength (1);
        for (int x = 0; x < w; x++) {
            for (int y = 0; y < h; y++) {
                var ci = _cells [x, y];
                // Unlike ToggleAnimations, this assumes every entry and its view are non-null.
                ci.Cell.FireIsVisible = ci.Fire;
                ci.Cell.RefreshAirOverlay ();
            }
        }
    }

    void OnDestroy() {
        Unsubscribe<GameEventArgs> (MetagameEvents.RedrawFireAndOxygen);
    }
}
