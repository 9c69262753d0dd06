/*
 * Owns every actor for the current level. When the level-design event fires, it allocates a padded
 * position grid, creates the player and creates one actor per non-empty entry of
 * AllStartingActorNames. On the end-of-level event it destroys them all and clears its state.
 * GetActor and MoveActor both add the same padding offset, so callers use ship coordinates while
 * the grid also covers tiles outside the ship.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class ActorManager : CommandMonoBehaviour {
    public static ActorManager Instance;
    public Actor Player;
    public List<Actor> AllActors;
    public List<Actor> AllCorpses;
    public List<Actor> AllEnemies;
    /// <summary>
    /// Indexed [x, y] in ship coordinates; null or empty entries are skipped when actors are
    /// spawned.
    /// </summary>
    public string[,] AllStartingActorNames;

    Actor[,] ActorGrid;
    [SerializeField]
    GameObject _actorsAnchor;
    /// <summary>
    /// Cells reserved on every side of the ship, so x from -50 up to Width + 49 (and likewise y)
    /// still maps into ActorGrid.
    /// </summary>
    const int deepSpacePadding = 50;
    void Awake() {
        Instance = this;
        AllActors = new List<Actor>();
        AllCorpses = new List<Actor>();
        AllEnemies = new List<Actor>();
        
        this.Subscribe<GameEventArgs>(MetagameEvents.PCGHasDesignedEverything, _ => onPCGHasDesignedEverything());
        this.Subscribe<GameEventArgs>(MetagameEvents.EndCurrentLevel, _ => onEndCurrentLevel());
    }
    
    void onEndCurrentLevel() {
        reset();
    }
    /// <summary>
    /// Nulling ActorGrid makes GetActor return null until the next level is designed.
    /// </summary>
    void reset() {
        for (int i = 0; i < AllActors.Count; i++) {
            AllActors[i].DestroySelf();
        }

        for (int i = 0; i < AllCorpses.Count; i++)
        {
            AllCorpses[i].DestroySelf();
        }
        
        AllActors.Clear();
        AllCorpses.Clear();
        AllEnemies.Clear();
        ActorGrid = null;
        Player = null;
    }

    void onPCGHasDesignedEverything()
    {
        var gen = PCGManager.Instance;
        if (_actorsAnchor == null)
        {
            _actorsAnchor = new GameObject("Actors");
        }

        // With a 20-wide ship the grid is 120 wide, and ship x = -3 is stored at index 47.
        ActorGrid = new Actor[gen.Width + (deepSpacePadding*2), gen.Height + (deepSpacePadding * 2)];
        Player = ActorFactory.Create(DesignTile.Player, _actorsAnchor, gen.PlayerStartX, gen.PlayerStartY);
        AllActors.Add(this.Player); 

        var width = AllStartingActorNames.GetLength(0);
        var height = AllStartingActorNames.GetLength(1);

        for (int j = 0; j < height; j++) {
            for (int i = 0; i < width; i++) {
                var n = AllStartingActorNames[i, j];
                if (string.IsNullOrEmpty(n) == false) {
                    var enemy = Instance.CreateActor(n, i, j);
                    AllActors.Add(enemy);
                }
            }
        }
    }

    public Actor GetActor(int x, int y) {
        if (ActorGrid == null) {
            return null;
        }
        x += deepSpacePadding;
        y += deepSpacePadding;

        // Anything beyond the padding is reported as empty rather than indexing outside the array.
        if (x < 0 || y < 0 || x >= ActorGrid.GetLength(0) || y >= ActorGrid.GetLength(1)) {
            return null;
        }
        return ActorGrid[x, y];
    }
    
    public Actor CreateActor(DesignTile actorType, int x, int y) {
        return ActorFactory.Create(actorType, _actorsAnchor, x, y);
    }

    public Actor CreateActor(string actorType, int x, int y) {
        return ActorFactory.Create(actorType, _actorsAnchor, x, y);
    }

    /// <summary>
    /// Both positions take the same padding offset as GetActor; they must lie inside the padded
    /// grid or the array access throws.
    /// </summary>
    public void MoveActor(Actor actor, int oldX, int oldY, int newX, int newY) {
        ActorGrid[oldX + deepSpacePadding, oldY + deepSpacePadding] = null;
        ActorGrid[newX + deepSpacePadding, newY + deepSpacePadding] = actor;
    }
    
    /// <summary>
    /// Removes from both lists before DestroySelf; List.Remove ignores an actor that is not in a
    /// list.
    /// </summary>
    public void KillActor(Actor actor) {
        AllActors.Remove(actor);
        AllEnemies.Remove(actor);

        actor.DestroySelf();
    }
    /// <summary>
    /// Destroys only the GameObject; list membership is left as it is.
    /// </summary>
    public void DestroyActor(Actor actor) {
        Destroy(actor.gameObject);
    }

    /// <summary>
    /// Zeroes the four directional counters that AirManager increments during each air pass.
    /// </summary>
    public void ResetAllAirPushes() {
        for (int i = 0; i < AllActors.Count; i++) {
            AllActors[i].AirPushes[(int)Dpad.East] = 0;
            AllActors[i].AirPushes[(int)Dpad.North] = 0;
            AllActors[i].AirPushes[(int)Dpad.South] = 0;
            AllActors[i].AirPushes[(int)Dpad.West] = 0;
        }
    }
}
