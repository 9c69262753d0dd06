/*
 * Unity-side facade over a WorldModel that passes size, tile, actor list, creation and lookup
 * calls on to the model and keeps a grid of Cell views for tile-state tinting. Instance is set in
 * Awake. Reset builds a fresh model and player, and SetFromSaveData rebuilds tiles and actors on
 * top of it. A spritesheet replacement forces every Cell view to reload its sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class World : CommandMonoBehaviour {
	/// <summary>
	/// Assigned in Awake; if several World objects exist, the last one to awake wins.
	/// </summary>
	public static World Instance;
	public int Width {
		get {
			// Reading this throws while model is still null, i.e. before Reset.
			return this.model.Width;
		}
	}

	public int Height {
		get {
			return this.model.Height;
		}
	}

	public Sprite[] GroundSprites;
	public Sprite[] WaterSprites;
	public Sprite[] ExitSprites;
	public Sprite[] WaterEdgeSprites;

	/// <summary>
	/// Views indexed [x, y]; entries may be null, which onSpritesheetWasJustReplaced checks for.
	/// </summary>
	public Cell[,] unityTiles;
	public Transform tilePrefab;
	public GameObject worldAnchor;
	public GameObject actorsAnchor;
	public GameObject graveyardAnchor;

    [SerializeField] CameraManager cameraManager;


	[SerializeField]
	 Actor player;
	public Actor Player { 
		get { 
			return player;
		} 
	}

	WorldModel model;
	public List<Actor> AllActors { get { return model.Actors; } }
	public List<Actor> AllEnemies { get { return model.Enemies; } }
	public List<Actor> AllCorpses { get { return model.Corpses; } }

	public Tile[,] GetTiles() {
		return model.Tiles;
	}

	public void Reset(int width, int height) {
		Log.Error ("Obsolete code reached");

		// The previous model is replaced without clearing its actors.
		this.model = new WorldModel(width, height, actorsAnchor, graveyardAnchor);

		if (player != null)
			player.DestroySelf ();

		// The player comes straight from ActorFactory, so it is not added to the model's Actors
		// list.
		this.player = ActorFactory.Create(DesignTile.Player, actorsAnchor, 0, 0);
	

		cameraManager.watchTarget = player.gameObject;
	}

	public void SetFromSaveData(int width, int height, ActorInfo[] actors, string[] tiles) {
		Reset (width, height);

		if (tiles == null) {
			Log.Error ("Tiles are null!");
			return;
		}
		for (int i = 0; i < tiles.Length; i++) {
			var tile = tiles[i];
			// Tiles are stored row by row: with width 10, index 23 goes to (3, 2).
			var x = i % width;
			var y = i / width;
			this.model.Tiles [x, y] = tile.StringToRegularTile ();

		}

		// A null actors array throws here, and CreateActor throws if a saved actor lands on an
		// occupied cell.
		for (int i = 0; i < actors.Length; i++) {
			var p = actors[i];
			var actor = CreateActor(p.X, p.Y, p.ActorType);
			// Health is restored before the per-actor payload is loaded.
			actor.SetHealth(p.Health, DamageType.Setup);
			actor.LoadFromSaveData(p.Payload);
		}
	}

	void Awake () {
		Instance = this;

		this.Subscribe<GameEventArgs>(MetagameEvents.SpritesheetWasJustReplaced, _ => onSpritesheetWasJustReplaced());

	}
		

	void onSpritesheetWasJustReplaced () {
		if (unityTiles != null) {
			for (int x = 0; x < unityTiles.GetLength (0); x++) {
				for (int y = 0; y < unityTiles.GetLength (1); y++) {
					if (unityTiles [x, y] != null)
						unityTiles [x, y].ForceSpriteRefresh ();
				}
			}
		}
	}

	public void DoGameoverCleanup() {
		Log.Trace ("DoGameoverCleanup");
		model.ClearData ();
	}

	public void ReplaceActor(Actor actor) {
		this.model.ReplaceActor (actor);
	}

	public void NextLevel () {
		model.ClearData ();
	}

	public void SetTileType(int x, int y, Tile srcTile) {
		this.model.Tiles[x,y] = srcTile;

	}

	void createUnityObjects() {
		unityTiles = new Cell[model.Tiles.GetLength(0), model.Tiles.GetLength(1)];

		for (int y = 0; y < model.Height; y++) {
			for (int x = 0; x < model.Width; x++) {
			}
		}
	}
	
	/// <summary>
	/// Builds the grid on first use only, sized to the model's tiles.
	/// </summary>
	public Cell[,] GetOrCreateUnityTiles () {
		if (unityTiles == null) {
			createUnityObjects ();
		}
		return unityTiles;
	}

	public void SetAllTilesToState (TileState state) {
		if (model == null) {
			Log.Warning ("Null model in world.");
			return;
		}

		// Needs unityTiles sized to the model with no null entries, or indexing throws.
		for (int y = 0; y < model.Height; y++) {
			for (int x = 0; x < model.Width; x++) {
				(unityTiles[x,y]).State = state;
			}
		}

		for (int i = 0; i < AllActors.Count; i++)
			AllActors [i].State = state;

		// Listeners are told about the new state after both tiles and actors are updated.
		MetagameEvents.OverlayHasChanged.Publish (new GameEventArgs<TileState>(state));

	}

	public void SetTileState(int x, int y, TileState state) {
		// The bounds are checked against the model, so unityTiles must match the model's size.
		if (model.TileExists (x, y)) {
			unityTiles [x, y].State = state;

			var existingActor = GetActor (x, y);
			if (existingActor != null) {
				existingActor.State = state;
			}
		}
	}

	public Actor CreateActor(int x, int y, DesignTile srcTile) {
		return model.CreateActor (x, y, srcTile, actorsAnchor);
	}

	public Tile GetTile(int x, int y) {
		return model.GetTile (x, y);
	}

	public void RemoveActor(Actor actor) {
		model.RemoveActor (actor);
	}

	public Actor GetActor(int x, int y) {
		return model.GetActor (x, y);
	}


	public Actor GetPowerup(int x, int y) {
		var item = GetActor (x, y);
		// Returns the actor only if it is a powerup, otherwise null.
		return item != null && item.IsPowerup ? item : null;
	}
}
