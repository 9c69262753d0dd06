/*
 * Plain data holder for a grid of Tiles and three actor lists. Actors holds everyone added;
 * Enemies holds those that were hostile when added; Corpses collects removed non-player actors,
 * which are reparented under the graveyard anchor. GetActor scans Actors linearly, and ClearData
 * kills the living actors and destroys the corpses.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldModel {
	public int Width;
	public int Height;
	public Tile[,] Tiles;

	public Actor Player;
	public List<Actor> Actors = new List<Actor>();
	/// <summary>
	/// Subset of Actors whose IsHostile was true when they were added.
	/// </summary>
	public List<Actor> Enemies = new List<Actor>();
	public List<Actor> Corpses = new List<Actor>();

	public SpriteRenderer[,] tileSprites;

	public GameObject ActorsAnchor;
	public GameObject GraveyardAnchor;

	public WorldModel(int width, int height, GameObject actorsAnchor, GameObject graveyardAnchor) {
		this.Width = width;
		this.Height = height;
		this.ActorsAnchor = actorsAnchor;
		this.GraveyardAnchor = graveyardAnchor;
		this.Tiles = new Tile[width, height];
	}

	public void ClearData () {
		destroyTileSprites ();

		while (Actors.Count > 0) {
			// This loop ends only if each KillSelf call takes that actor out of Actors.
			Actors [0].KillSelf (DeathType.EndOfWorld);
		}

		destroyTileSprites ();

		// Corpses are destroyed first and the lists are emptied afterwards.
		for (int i = 0; i < Corpses.Count; i++) {
			Corpses [i].DestroySelf ();
		}
		Actors.Clear ();
		Enemies.Clear ();
		Corpses.Clear ();
	}

	public bool TileExists(int x, int y) {
		return x >= 0 && y >= 0 && x < Width && y < Height;
	}

	public Tile GetTile(int x, int y) {
		if (!TileExists (x, y)) {
			// Out-of-range reads return the default tile instead of throwing.
			return Settings.DefaultTile;
		}
		return this.Tiles[x,y];
	}

	public void SetTile(int x, int y, Tile tile) {
		// No bounds check, so out-of-range coordinates throw IndexOutOfRangeException.
		this.Tiles[x,y] = tile;
	}

	public Actor CreateActor(int x, int y, DesignTile actorType, GameObject actorsAnchor) {
		var actor = ActorFactory.Create (actorType, actorsAnchor, x, y);
		// The occupancy test uses the position the new actor took, after it has already been
		// created and parented.
		if (GetActor (actor.X, actor.Y) != null) {
			var msg = string.Format ("Attempting to place actor at occupied location: ({0}, {1})", actor.X, actor.Y);
			throw new System.ArgumentException (msg);
		}
		AddActor(actor);
		return actor;
	}

	public void ReplaceActor(Actor actor) {
		var existingActor = GetActor (actor.X, actor.Y);
		if (existingActor == null) {
			Log.Warning ("Attempting to displace actor and failing, no actor found");
		} else {
			RemoveActor (existingActor);
		}
		// The new actor is added even when no actor was found at its position.
		AddActor (actor);
	}

	public void AddActor(Actor actor) {
		Actors.Add(actor);
		if (actor.IsHostile) {
			Enemies.Add (actor);
		}
	}

	public void RemoveActor(Actor actor) {
		if (actor.IsPlayer ()) {
			// The player is never taken out of the lists; its health is only set to zero.
			actor.SetHealth (0, DamageType.Setup);
		} else {
			Actors.Remove (actor);
			if (actor.IsHostile) {
				Enemies.Remove (actor);
			}
			Corpses.Add (actor);
			actor.transform.parent = GraveyardAnchor.transform;
		}
	}

	public Actor GetActor(int x, int y) {
		// Returns the first actor at (x, y) in list order, or null.
		for (int i = 0; i < Actors.Count; i++) {
			var actor = Actors [i];
			if (actor.X == x && actor.Y == y)
				return actor;
		}
		return null;
	}

	void destroyTileSprites () {
		if (tileSprites != null) {
			for (int y = 0; y < Height; y++) {
				for (int x = 0; x < Width; x++) {
					if (tileSprites [x, y] != null)
						Object.Destroy (tileSprites [x, y].gameObject);
				}
			}
		}
	}
}
