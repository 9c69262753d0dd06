/*
 * Controls the player: keeps the item inventory, reports health and oxygen changes, decides
 * immunities from granted abilities and ends the game on death. It subscribes to inventory,
 * turn-phase and hold-input events through its body, and DestroySelf removes those subscriptions.
 * Cell interactions are checked after each completed move and again in the turn's Ending phase.
 */
using System;
using UnityEngine;

public class PlayerBrain : Brain
{
	public bool EpicCheating = false;

	/// <summary>
	/// Set by every constructor, so it points to the most recently created player brain.
	/// </summary>
	public static PlayerBrain Instance;

	int[] _inventory;

    public PlayerBrain(Actor body)
        : base(body)
	{
		Instance = this;
		_inventory = new int[(int)Item.Count];
		body.Subscribe<GameEventArgs<Item>> (MetagameEvents.PlayerAcquiresInventory, (a) => {
			onPlayerAcquiresInventory(a.Value);
		});
		body.Subscribe<GameEventArgs<TurnPhase>> (MetagameEvents.NextTurnPhase, (a) => {
			onNextTurnPhase(a.Value);
		});

        body.Subscribe<GameEventArgs<Point>>(MetagameEvents.InputHold, (a) =>
            {
                onInputHold(a.Value);
            });
	}

	public override void DestroySelf ()
	{
		Body.Unsubscribe<GameEventArgs<Item>> (MetagameEvents.PlayerAcquiresInventory);
		Body.Unsubscribe<GameEventArgs<TurnPhase>> (MetagameEvents.NextTurnPhase);
        Body.Unsubscribe<GameEventArgs<Point>>(MetagameEvents.InputHold);
    }

	public override void Reset ()
	{
		Array.Clear (_inventory, 0, _inventory.Length);
		base.Reset ();
	}

	public override int GetInventoryCountFor (Item item)
	{
		return _inventory [(int)item];
	}

	public override void SetInventoryCountFor (Item item, int count)
	{
		_inventory [(int)item] = count;
	}

	public override void HealthDidChange (DamageType damageType, int amount)
	{
		MetagameEvents.PlayerHealthOrOxygenChanged.Publish (GameEventArgs.Empty);
	}

    public override void OxygenDidChange()
    {
        MetagameEvents.PlayerHealthOrOxygenChanged.Publish(GameEventArgs.Empty);
    }

	public override bool IsImmune (DamageType damageType)
	{
		// With EpicCheating, every damage type is ignored.
		if (EpicCheating) {
			return true;
		}
		var abilities = Body.Abilities;
		// The body's single Immunity used by the base class is not checked here; both physical
		// kinds share one ability, and unlisted types are never blocked.
		switch (damageType) {
			case DamageType.Fire:
				return abilities.HasAbility (Ability.upgrade_defense_immunity_fire);
			case DamageType.Magic:
				return abilities.HasAbility (Ability.upgrade_defense_immunity_electricity);
			case DamageType.Projectile:
				return abilities.HasAbility (Ability.upgrade_defense_immunity_projectiles);
			case DamageType.Physical:
			case DamageType.InvisiblePhysical:
				return abilities.HasAbility (Ability.upgrade_defense_immunity_physical);
			default:
				return false;
		}
	}

	public override void TimeToDie (DeathType deathType)
	{
		Log.Trace ("Player says ... time to die");
		// Every death type ends the game.
		LevelManager.DoGameover ();
	}

	public override void OnMoveToFinish ()
	{
		base.OnMoveToFinish ();
        doPlayerMaybeLandedSomewhereSpecial();    
	}

    bool doPlayerMaybeLandedSomewhereSpecial()
    {
        var cellInfo = SpaceshipManager.Instance.Spaceship.GetCell(Body.X, Body.Y);
        return CellInfoExtensionMethods.Interact(cellInfo, Body);
    }

	void onNextTurnPhase (TurnPhase phase)
	{
		if (phase == TurnPhase.Ending) {
            doPlayerMaybeLandedSomewhereSpecial();
		}
	}

	void onPlayerAcquiresInventory (Item item)
	{
		// A knife pickup gives 2, or 4 with upgrade_knife_double; a bomb gives 1, or 2 with
		// upgrade_bomb_double; other items give 1.
		int amount = item == Item.Knife ? 2 : 1;
		if (item == Item.Knife && Body.Abilities.HasAbility (Ability.upgrade_knife_double)) {
			amount *= 2;
		}
		if (item == Item.Bomb && Body.Abilities.HasAbility (Ability.upgrade_bomb_double)) {
			amount *= 2;
		}
		_inventory [(int)item] += amount;
	}

    void onInputHold(Point cell)
    {
        // A hold is only acted on while the player is idle.
        if (GameStateManager.Instance.Phase != TurnPhase.PlayerIdling)
        {
            return;
        }

        Actor target = ActorManager.Instance.GetActor(cell.iX, cell.iY);

        if (target != null && target.IsHostile)
        {
            // Holding on a hostile actor enters enemy inspection and shows that enemy's attack
            // range as a ranged-target overlay around its cell.
            MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.enemy_inspection));
            ActorManager.Instance.Player.AwaitingAction = Ability.enemy_inspection;
            TargettingOverlayHelper.SetupRangedTargets(cell.iX, cell.iY, target.MinAttackRange, target.MaxAttackRange);
        }
    }
}
