/*
 * Carries out the player's use of an item at a target point. UseItem spends one of the item up
 * front, runs the matching handler and restores the count if the handler reports that nothing
 * happened. Most handlers publish the ability start, an Ability.none action selection and the
 * ability finish in one go. The bomb instead damages a square and leaves explosion effects in
 * _bombEffects. It finishes only when a later AnimationTick finds the animation done, and
 * _bombsAreBlowingUp links the two steps.
 */
using UnityEngine;

public static class ItemExecutor
{
#region private consts
	private const string kExplosionSprite = "explosion";
	/// <summary>
	/// Passed to CreateEffect as the frame count for each explosion.
	/// </summary>
	private const int kNumExplosionFrames = 2;
#endregion
#region private vars
	private static bool _bombsAreBlowingUp = false;
	/// <summary>
	/// 25 slots fit the largest blast: a radius of 2 covers 5 by 5 cells, and 21 of them get
	/// effects once the four corners are dropped.
	/// </summary>
	private static Effect[] _bombEffects = new Effect[25];

	/// <summary>
	/// Made on the first bomb and kept afterwards, so the tick handler is subscribed only once.
	/// </summary>
	private static EventSubscriber _subscriber = null;
#endregion

#region public functions
	public static void UseItem(Point target, Item item)
	{
		Actor player = ActorManager.Instance.Player;
		int count = player.GetInventoryCountFor(item);
		// The item is spent before the handler runs; with 3 knives and no actor at the target, the
		// count goes to 2 and is then set back to 3.
		player.SetInventoryCountFor(item, count-1);
		bool shouldDecrement = false;
		switch(item)
		{
			case Item.Knife:
				shouldDecrement = doKnife(target);
			break;
			case Item.Hourglass:
				shouldDecrement = doHourglass();
			break;
			case Item.Bomb:
				shouldDecrement = doBomb(target);
			break;
			case Item.Teleport:
				shouldDecrement = doTeleport(target);
			break;
			case Item.Freeze:
				shouldDecrement = doFreeze();
			break;
			case Item.Possession:
				shouldDecrement = doPossession(target);
			break;
			default:
				Log.Error("Do not recognize item {0}", item);
			break;
		}

		if (shouldDecrement == false)
		{
			player.SetInventoryCountFor(item, count);
		}
	}
#endregion
#region private functions
	private static bool doKnife(Point target)
	{
		Actor player = ActorManager.Instance.Player;
		Actor targetActor = ActorManager.Instance.GetActor(target.iX, target.iY);
		// With no actor there, nothing is published, and returning false keeps the knife.
		if (targetActor != null)
		{
			MetagameEvents.AbilityHasStarted.Publish(new GameEventArgs<Actor, Ability>(player, Ability.item));
			MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.none));
			targetActor.SetHealth(targetActor.Health-1, DamageType.Physical);
			MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(player, Ability.item));
			return true;
		}
		return false;
	}

	private static bool doHourglass()
	{
		Actor player = ActorManager.Instance.Player;
		MetagameEvents.AbilityHasStarted.Publish(new GameEventArgs<Actor, Ability>(player, Ability.item));
		MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.none));
		MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(player, Ability.item));
		return true;
	}
	private static bool doBomb(Point target)
	{
		Actor player = ActorManager.Instance.Player;
		MetagameEvents.AbilityHasStarted.Publish(new GameEventArgs<Actor, Ability>(player, Ability.item));
		MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.none));

		int localCount = 0;
		int radius = player.Abilities.HasAbility(Ability.upgrade_bomb_bigger) ? 2 : 1;
		int damage = player.Abilities.HasAbility(Ability.upgrade_bomb_damage) ? 2 : 1;

		for (int xx = target.iX - radius; xx <= target.iX + radius; ++xx)
		{
			for(int yy = target.iY - radius; yy <= target.iY + radius; ++yy)
			{
				// Keeps every cell except those with both offsets at plus or minus 2, which are
				// the corners of the 5 by 5 square; with radius 1 no offset reaches 2, so all 9
				// cells are kept.
				if ((xx != (target.iX-2) && xx != (target.iX+2)) || (yy != (target.iY-2) && yy != (target.iY+2)))
				{
					// create the effect
					_bombEffects[localCount] = EffectsManager.Instance.CreateEffect(kExplosionSprite, xx, yy, kNumExplosionFrames);
					++localCount;
					// hurt the actr
					Actor actor = ActorManager.Instance.GetActor(xx, yy);
					if (actor != null)
					{
						actor.SetHealth(actor.Health-damage, DamageType.Fire);
					}
				}
			}
		}

		if (_subscriber == null)
		{
			_subscriber = new EventSubscriber();
			_subscriber.Subscribe<GameEventArgs<bool>>(MetagameEvents.AnimationTick, (_) => {
				onAnimationTick();
			});
		}
		// No AbilityHasFinished is published here, because onAnimationTick publishes it when the
		// effects are done.
		_bombsAreBlowingUp = true;
		return true;
	}

	private static bool doTeleport(Point target)
	{
		Actor player = ActorManager.Instance.Player;
		// Fetched before the player moves, so the telefrag hits the actor that was on the target
		// cell.
		Actor targetActor = ActorManager.Instance.GetActor(target.iX, target.iY);
		MetagameEvents.AbilityHasStarted.Publish(new GameEventArgs<Actor, Ability>(player, Ability.item));
		MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.none));

		ActorManager.Instance.Player.SetLocation(target.iX, target.iY, MovementType.Placement);
		if (targetActor != null)
		{
			targetActor.SetHealth(0, DamageType.Telefrag);
		}
		MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(player, Ability.item));

		return true;
	}

	private static bool doFreeze()
	{
		Actor player = ActorManager.Instance.Player;
		MetagameEvents.AbilityHasStarted.Publish(new GameEventArgs<Actor, Ability>(player, Ability.item));
		MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.none));
		MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(player, Ability.item));

		return true;
	}

	private static bool doPossession(Point target)
	{
		Actor player = ActorManager.Instance.Player;
		MetagameEvents.AbilityHasStarted.Publish(new GameEventArgs<Actor, Ability>(player, Ability.item));
		MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.none));
		MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(player, Ability.item));

		return true;
	}

	private static void onAnimationTick()
	{
		if (_bombsAreBlowingUp == true)
		{
			// Only slot 0 is checked because all effects start together and advance together, and
			// doBomb always fills slot 0.
			if (_bombEffects[0].AnimationFrame >= _bombEffects[0].NumFrames-1)
			{
				for (int ii = 0; ii < _bombEffects.Length; ++ii)
				{
					if (_bombEffects[ii] != null)
					{
						_bombEffects[ii].DestroySelf();
					}
					// Every slot is cleared so the next bomb starts with an empty array.
					_bombEffects[ii] = null;
				}
				_bombsAreBlowingUp = false;

				MetagameEvents.AbilityHasFinished.Publish(new GameEventArgs<Actor, Ability>(ActorManager.Instance.Player, Ability.item));
			}
			else 
			{
				for (int ii = 0; ii < _bombEffects.Length; ++ii)
				{
					if (_bombEffects[ii] != null)
					{
						++_bombEffects[ii].AnimationFrame;	
					}
				}
			}
		}	
	}

#endregion

}
