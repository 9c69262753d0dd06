/*
 * Builds actors from rows of an actor CSV keyed by actor type name. Each call instantiates the
 * actor prefab, copies flags and numbers from the row's columns, grants abilities from a
 * '|'-separated list, places the actor at (x, y) and picks a brain from the "brain" column. The
 * static Create methods go through the instance stored in Awake, so an ActorFactory must have
 * awoken before any actor is created. The CSV is loaded lazily on the first creation and is then
 * shared by all later calls.
 */
using UnityEngine;
using Aura;
using System;

public class ActorFactory : MonoBehaviour {
	/// <summary>
	/// Loaded by initIfNeeded on the first internalCreate and kept for the rest of the run.
	/// </summary>
	static CsvDataStore actorData;
	/// <summary>
	/// Set in Awake; Create dereferences it, so a call before any Awake throws a
	/// NullReferenceException.
	/// </summary>
	static ActorFactory instance;

    void Awake() {
        instance = this;
    }
	/// <summary>
	/// Separator for the abilities column: a cell holding "a|b" yields the two names "a" and "b".
	/// </summary>
	static char[] splitDelim = new char[] {'|'};
	static void initIfNeeded () {
		if (actorData == null) {
			actorData = new CsvDataStore (Settings.FileActors);
		}
	}
	public static Actor Create(DesignTile actorType, GameObject parent, int x, int y) {
        // The enum name becomes the row key, so DesignTile.Player looks up the row "Player".
        return Create(actorType.ToString(), parent, x, y);
    }
    public static Actor Create(string actorType, GameObject parent, int x, int y) {
        return instance.internalCreate(actorType, parent, x, y);
    }

    Actor internalCreate(string actorType, GameObject parent, int x, int y) {
        initIfNeeded ();

        var go = Instantiate (PrefabManager.Instance.actorPrefab).gameObject; // hack
        var actor = go.GetComponent<Actor>();

        // Only the stored name is lowercased; every CSV lookup below still uses actorType exactly
        // as passed.
        actor.Name = actorType.ToLower ();// ex: "sample"
        actor.Abilities = new AbilityStore ();
        // Get our data from the csv data store


        actor.IsHostile = actorData.GetBool (actorType, "hostile");
        actor.IsInteractable = actorData.GetBool (actorType, "interactable");
        actor.IsPushable = actorData.GetBool (actorType, "pushable");
        actor.IsTelefraggable = actorData.GetBool (actorType, "telefraggable");
        actor.IsHeavy = actorData.GetBool (actorType, "heavy");
		actor.IsAttackable = actorData.GetBool (actorType, "attackable");
		actor.CanBeJumpedOver = actorData.GetBool (actorType, "can_be_jumped_over");
		actor.CanBeShotThrough = actorData.GetBool (actorType, "can_be_shot_through");
		actor.IsLandingKillable = actorData.GetBool (actorType, "is_landing_killable");
        actor.MaxHealth = actorData.GetInt (actorType, "health");
		// Oxygen capacity comes from the player setting for every actor type, not from the CSV.
		actor.MaxOxygen = Settings.MaxPlayerOxygen;
        actor.TakesSinkingDamage = actorData.GetBool (actorType, "takes_sinking_damage");
        actor.MinAttackRange = actorData.GetInt (actorType, "min_attack_range");
        actor.MaxAttackRange = actorData.GetInt (actorType, "max_attack_range");
        actor.NumAnimationFrames = actorData.GetInt (actorType, "animation_frames");
        actor.Movement = actorData.GetInt (actorType, "movement");
		// The column holds milliseconds and dividing by 1000f gives seconds as a float, e.g. 250
		// becomes 0.25.
		actor.AnimationDuration = actorData.GetInt (actorType, "animation_attack_duration") / 1000f;
        actor.SpriteImage = actorData.GetString (actorType, "sprite");
		actor.IsInitialDecayable = actorData.GetBool (actorType, "initial_decayable");
		actor.Immunity = actorData.GetString (actorType, "immunity").ToDamageType ();

        // Reparenting needs a non-null parent, since parent.transform is read here.
        go.transform.parent = parent.transform;
        // Abilities
        // Split on |
        var abilStrings = actorData.GetString (actorType, "abilities").Split (splitDelim);

        for (int i = 0; i < abilStrings.Length; i++) {
            actor.Abilities.GrantAbility (AbilityStore.AbilityFromAbilityName (abilStrings [i]));
        }

        // Placement happens after abilities are granted and before the brain is assigned.
        actor.SetLocation (x, y, MovementType.Placement);

		string brainType = actorData.GetString (actorType, "brain");
		// "powerup_wall:X" values give a PowerupWallBrain holding the matching DesignTile, and
		// "powerup:X" values give an item brain holding the matching Item; hearts use their own
		// PowerupHeartBrain.
		switch (brainType) {
		case "player":
                actor.Brain = new PlayerBrain(actor); break;
		case "vegetable":
                actor.Brain = new VegetableBrain(actor); break;
		case "exploding_vase":
                actor.Brain = new ExplodingVaseBrain(actor); break;
                case "wall":
                actor.Brain = new WallBrain(actor);
                break;
                case "powerup_wall:heart":
                actor.Brain = new PowerupWallBrain(actor, DesignTile.PowerupHeart);
                break;
                case "powerup_wall:knife":
                actor.Brain = new PowerupWallBrain(actor, DesignTile.PowerupKnife);
                break;
                case "powerup_wall:teleport":
                actor.Brain = new PowerupWallBrain(actor, DesignTile.PowerupTeleport);
                break;
                case "powerup_wall:bomb":
                actor.Brain = new PowerupWallBrain(actor, DesignTile.PowerupBomb);
                break;
                case "powerup_wall:freeze":
                actor.Brain = new PowerupWallBrain(actor, DesignTile.PowerupFreeze);
                break;
                 case "powerup_wall:possession":
                actor.Brain = new PowerupWallBrain(actor, DesignTile.PowerupPossession);
                break;
                case "powerup_wall:hourglass":
                actor.Brain = new PowerupWallBrain(actor, DesignTile.PowerupHourglass);
                break;

                case "powerup:heart": 
                actor.Brain = new PowerupHeartBrain(actor); break;
                case "powerup:knife": 
                actor.Brain = new PowerupItemBrain(actor, Item.Knife); break;
                case "powerup:hourglass": 
                actor.Brain = new PowerupItemBrain(actor, Item.Hourglass); break;
                case "powerup:bomb": 
                actor.Brain = new PowerupItemBrain(actor, Item.Bomb); break;
                case "powerup:teleport": 
                actor.Brain = new PowerupItemBrain(actor, Item.Teleport); break;
                case "powerup:freeze": 
                actor.Brain = new PowerupItemBrain(actor, Item.Freeze); break;
                case "powerup:possession": 
                actor.Brain = new PowerupItemBrain(actor, Item.Possession); break;

            // An unknown brain name is logged and this method leaves Brain unassigned, but the
            // actor is still returned.
            default: Log.Error("Mortimer fail. Cannot find brain {0}", brainType);   break;
        }
        return actor;
    }
}
