using System;
using UnityEngine;

public class RangedAttackEffect : IDisposable
{
	EventSubscriber _subscriber;
	int _arrivalX;
	int _arrivalY;
	Effect _archerEffect;
	Action _onArcherArrived;
	AttackTarget _payload;

	RangedAttackEffect ()
	{
		_subscriber = new EventSubscriber ();
		_subscriber.Subscribe<GameEventArgs> (MetagameEvents.AnimationMicroTick, (_) => {
			onAnimationMicroTick ();
		});
		
	}

	public static RangedAttackEffect Create (
		string effect,
		int numEffectFrames,
		int originX,
		int originY,
		int arrivalX,
		int arrivalY,
		float projectileSpeed,
		Action onArrived,
		AttackTarget payload)
	{
		var instance = new RangedAttackEffect ();
		instance._arrivalX = arrivalX;
		instance._arrivalY = arrivalY;
		instance._onArcherArrived = onArrived;
		instance._payload = payload;

		var actual = EffectsManager.Instance.CreateEffect (effect, originX, originY, numEffectFrames);
		// We can assume either of these is going to be zero for arrows
		int distanceX = originX - arrivalX;
		int distanceY = originY - arrivalY;
		float distanceSquared = (distanceX * distanceX) + (distanceY * distanceY);
		// We use a sqrt for this to make the "motion" appear more linear (close = fast, far = slow)
		float distanceTileUnits = (float)Math.Sqrt (distanceSquared);
		// Flight time is distance times speed, so 3 tiles at speed 0.1 take 0.3.
		float timeOfFlight = distanceTileUnits * projectileSpeed;
		var destination = new Vector3 (arrivalX, arrivalY, 0f);
		var tween = MoveToTween.Run (actual.gameObject, destination, timeOfFlight);
		// Damage is applied when the tween finishes, not on micro ticks.
		tween.OnFinish (instance.onAttackArrived);

		instance._archerEffect = actual;

		return instance;
	}

	void onAttackArrived ()
	{
		// A null payload means the shot only animates and deals no damage.
		if (null != _payload) {
			// Whoever occupies the arrival tile when the shot lands takes the hit.
			var attackee = ActorManager.Instance.GetActor (_arrivalX, _arrivalY);
			if (null != attackee) {
				attackee.SetHealth (attackee.Health - _payload.DamageAmount, _payload.DamageType);
			}
		}
		// The callback runs before the effect is destroyed.
		if (null != _onArcherArrived) {
			_onArcherArrived ();
		}
		if (null != _archerEffect) {
			// Note this is destroying the archerEffect sprite before it has fully visually arrived.
			// We can get away with it because the image is so small, and it also causes
			// a neat flames/splosion effect of it's own.
			_archerEffect.DestroySelf ();
			_archerEffect = null;
		}
	}

	public void Dispose ()
	{
		_subscriber.Unsubscribe<GameEventArgs> (MetagameEvents.AnimationMicroTick);
		// Disposing before arrival removes the projectile sprite.
		if (null != _archerEffect) {
			_archerEffect.DestroySelf ();
			_archerEffect = null;
		}
	}

	void onAnimationMicroTick ()
	{
		if (null != _archerEffect) {
			// Multi-frame projectiles loop their animation on each micro tick.
			if (_archerEffect.NumFrames > 1) {
				_archerEffect.AnimationFrame++;
				if (_archerEffect.AnimationFrame >= _archerEffect.NumFrames) {
					_archerEffect.AnimationFrame = 0;
				}
			}
		}
	}
}
