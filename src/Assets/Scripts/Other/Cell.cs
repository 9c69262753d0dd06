/*
 * Unity view for one grid cell that mirrors its CellInfo into a base sprite, a floor child, a fire
 * overlay and an air overlay, and tints the base sprite by TileState. Initialize must run first to
 * bind the coordinates and the CellInfo; after that, InfoWasChanged and the redraw event re-read
 * that CellInfo. Clicking a highlighted cell publishes TileWasClicked with the cell's coordinates.
 */
using UnityEngine;

public class Cell : CommandMonoBehaviour {
	public int X;
	public int Y;

	/// <summary>
	/// Proxies the sorting order of the main renderer, which is also the one that receives the cell
	/// sprite.
	/// </summary>
	public int orderInLayer { get{ return spriteRenderer.sortingOrder;}
		set{ spriteRenderer.sortingOrder = value;} }
	public SpriteRenderer spriteRenderer;
	[SerializeField]
	private SpriteRenderer _fireSpriteRenderer;
    [SerializeField] SpriteRenderer _airSpriteRenderer;
    [SerializeField] SpriteRenderer _floorSpriteRenderer;
    /// <summary>
    /// AnimateFire indexes these with animationTick % 2, so at least two frames are needed.
    /// </summary>
    [SerializeField] Sprite[] _fireSprites;
    /// <summary>
    /// RefreshAirOverlay shows index 0 for no air, index 3 for full air, and the raw Air value for
    /// anything in between.
    /// </summary>
    [SerializeField] Sprite[] _airSprites;
    public bool FireIsVisible {
        get {
            return _fireSpriteRenderer.enabled;
        }
        set {
            _fireSpriteRenderer.enabled = value;
        }
    }

	public Color activeColor;
	public Color illegalColor;
	public Color invalidColor;
	public Color highlightedColor;

    public CellInfo CellInfo;

	[SerializeField]
	TileState currentState = TileState.Illegal;
	public TileState State {
		get {
			return currentState;
		}
		set {
			// Assigning the current state again is a no-op, so nothing is recoloured or
			// re-sprited.
			if (this.currentState != value) {
				currentState = value;

				switch (currentState) {
				case TileState.Active: 	 spriteRenderer.color = activeColor; break;
				case TileState.Illegal:  spriteRenderer.color = illegalColor; break;
				case TileState.Inactive: spriteRenderer.color = invalidColor; break;
				case TileState.Highlighted: spriteRenderer.color = highlightedColor; break;
				}
				setSprite ();
			}
		}
	}

	/// <summary>
	/// Name of the last sprite loaded; setSprite compares against it to skip repeat spritesheet
	/// lookups.
	/// </summary>
	string spriteName;

    public void AnimateFire()
    {
        int animFrame = GraphicsManager.Instance.animationTick % 2;
        _fireSpriteRenderer.sprite = _fireSprites [animFrame];
    }

    public void RefreshAirOverlay() {
        // Outer-space cells keep whatever air sprite they already have.
        if (CellInfo.CellType == CellType.outerSpace)
            return;
        if ( CellInfo.Air <= 0 ) {
            _airSpriteRenderer.sprite = _airSprites [0];
        } else if ( CellInfo.Air >= Settings.FullAirAmount) {
            _airSpriteRenderer.sprite = _airSprites [3];
        } else {
            // With FullAirAmount at 3, Air 2 selects _airSprites[2].
            _airSpriteRenderer.sprite = _airSprites [ CellInfo.Air ];
        }
    }

	void Awake() {

		Subscribe<GameEventArgs<bool>>(MetagameEvents.AnimationTick, _ => AnimateIfNeeded() );
		Subscribe<GameEventArgs>(MetagameEvents.RedrawAll, _ => onRedrawAll());
    }

	void OnMouseDown() {
		// Only highlighted cells respond to clicks.
		if (currentState == TileState.Highlighted) {
			MetagameEvents.TileWasClicked.Publish (new GameEventArgs<Point> (new Point (X, Y)));
		}
	}

	void setSprite (bool force = false) {
		// With no sprite, the floor child is hidden and the main renderer keeps its previous
		// sprite.
		if (CellInfo.sprite == null) {
			_floorSpriteRenderer.gameObject.SetActive (false);
			return;
		}
		_floorSpriteRenderer.gameObject.SetActive (true);
		string newSpriteName;
		if (CellInfo.Animated) {
			// For example, sprite "water" with tick 5 and 4 frames gives "water_1.png".
			int animFrame = GraphicsManager.Instance.animationTick % Settings.GraphicsNumWaterAnimationFrames;
			newSpriteName = string.Format ("{0}_{1}.png", CellInfo.sprite, animFrame);

		} else {
			newSpriteName = string.Format ("{0}.png", CellInfo.sprite);
		}
		// force skips the name cache, which is needed when the spritesheet contents change but the
		// name stays the same.
		if (force || spriteName != newSpriteName) {
			spriteName = newSpriteName;
			spriteRenderer.sprite = SpritesheetManager.Instance.GetSprite (spriteName, environment: CellInfo.Spritesheet);

		}

	}

	public Cell Initialize(Transform anchor, int x, int y, CellInfo CellInfo) {
		this.X = x;
		this.Y = y;
		this.CellInfo = CellInfo;
		this.name = string.Format ("Cell {0} ({1}, {2})", CellInfo.CellType, x, y);
		this.transform.parent = anchor;
		this.transform.localPosition = new Vector3 (x, y, 0);

		// Writing the field directly skips the State setter, so no tint is applied here; setSprite
		// is called explicitly on the next line.
		this.currentState = TileState.Active;
		setSprite ();
		FireIsVisible = CellInfo.Fire;
		RefreshAirOverlay ();
		return this;
	}

	public void InfoWasChanged () {
		setSprite();
		FireIsVisible = CellInfo.Fire;
		RefreshAirOverlay ();
	}

	public void ForceSpriteRefresh() {
		setSprite (force: true);
	}

	public void CheckForAutotile() {
		setSprite();
	}
			
	public void AnimateIfNeeded() {
	}

	void onRedrawAll() {
		setSprite (force: true);
	}



}
