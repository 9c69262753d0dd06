/*
 * Plays one area attack as a set of per-cell hits driven by the animation micro tick. Create
 * copies the template targets, shifts them by the center, applies optional damage overrides and
 * subscribes straight away. Each tick counts every hit's MicroTickStart down; at zero the hit
 * spawns its effect and damages the actor on that cell, and afterwards it animates the effect.
 * Once no effect remains and every countdown has passed zero, the completion callback runs and the
 * instance disposes itself.
 */
using System;
using UnityEngine;

public class AreaOfEffectAttack : IDisposable
{
	public int CenterX;
	public int CenterY;
	EventSubscriber _subscriber;
	AttackTarget[] _attacks;
	Action _onAttackCompleted;

	/// <summary>
	/// Private, so instances come only from Create.
	/// </summary>
	AreaOfEffectAttack ()
	{
		_subscriber = new EventSubscriber ();
		_subscriber.Subscribe<GameEventArgs> (MetagameEvents.AnimationMicroTick, (_) => {
			onAnimationMicroTick();
		});
	}

	public static AreaOfEffectAttack Create (
		int centerX, 
		int centerY,
		AttackTarget[] targets,
		Dpad rotation,
		Action onCompleted,
		DamageType overrideDamageType = DamageType.None,
		int overrideDamageAmount = -1)
	{
		var instance = new AreaOfEffectAttack ();
		instance.CenterX = centerX;
		instance.CenterY = centerY;
		instance._onAttackCompleted = onCompleted;
		instance._attacks = new AttackTarget[targets.Length];
		for (int i = 0; i < instance._attacks.Length; i++) {
			var target = targets [i];
			var damageType = (overrideDamageType == DamageType.None) ? target.DamageType : overrideDamageType;
			// Create new target for this specific AOE with appropriate DamageType
			var newTarget = new AttackTarget (
				                targets [i],
				                rotation,
				                damageType.ToString ().ToLower (),
				                damageType);
			// -1 keeps each target's own damage amount, as DamageType.None keeps its own type.
			if (overrideDamageAmount != -1) {
				newTarget.DamageAmount = overrideDamageAmount;
			}
			// Need to adjust the position as well
			newTarget.X += centerX;
			newTarget.Y += centerY;
			instance._attacks [i] = newTarget;
		}

		return instance;
	}

	public void Dispose ()
	{
		_subscriber.Unsubscribe<GameEventArgs> (MetagameEvents.AnimationMicroTick);
		// Destroy effects if not done already (happens if we are disposed midway)
		for (int i = 0; i < _attacks.Length; i++) {
			var attack = _attacks [i];
			if (null != attack && null != attack.Effect) {
				attack.Effect.DestroySelf ();
				attack.Effect = null;
			}
		}
	}

	void onAnimationMicroTick ()
	{
		var didAttackAll = true;
		for (int i = 0; i < _attacks.Length; i++) {
			var attack = _attacks [i];
			if (null == attack) {
				continue;
			}
			// A hit with MicroTickStart 2 waits two ticks and lands on the third, when its value
			// has reached 0.
			if (attack.MicroTickStart == 0) {
				// Show effect and damage whoever is standing there when the attack hits
				attack.Effect = EffectsManager.Instance.CreateEffect (
					attack.EffectName,
					attack.X,
					attack.Y,
					attack.NumFrames);
				var victim = ActorManager.Instance.GetActor (attack.X, attack.Y);
				// The tick when the actual effect appears we are also Damaging
				if (null != victim) {
					victim.SetHealth (victim.Health - attack.DamageAmount, attack.DamageType);
				}
			} else if (attack.MicroTickStart < 0) {
				if (null != attack.Effect) {
					attack.Effect.AnimationFrame++;
					if (attack.Effect.FinishedAnimating) {
						attack.Effect.DestroySelf ();
						attack.Effect = null;
						// The slot is cleared but attack still refers to the object, so the checks
						// below still work this tick; later ticks skip it.
						_attacks [i] = null;
					}
				}
			}
			if (attack.Effect != null || attack.MicroTickStart >= 0) {
				didAttackAll = false;
			}
			attack.MicroTickStart--;
		}
		if (didAttackAll && null != _onAttackCompleted) {
			_onAttackCompleted ();
			Dispose ();
		}
	}
}
