/*
 * Sends a line of explosions out from a point, one cell further on each animation micro tick.
 * DoExplosions stores the origin, distance, direction and callback. Each tick places a new
 * explosion at step focus+1, takes one health from any actor there as fire damage and advances
 * older effects. Once every cell has been placed and the farthest effect is gone, the callback
 * runs and ticks are ignored again.
 */
using System;
using UnityEngine;

public class LineOfExplosions : IDisposable
{

	const int kNumExplosionAnimationFrames = 2;

	EventSubscriber _subscriber;

	Dpad _attackingDirection;
	bool _isCurrentlyAttacking = false;
	int _currentlyFocusExplosion;
	int _originX;
	int _originY;
	int _distance;

	Effect[] _effects;

	System.Action _didFinish;

	public LineOfExplosions ()
	{
		_subscriber = new EventSubscriber ();
		_subscriber.Subscribe<GameEventArgs> (MetagameEvents.AnimationMicroTick, (_) => {
			onAnimationMicroTick ();
		});
	}

	public void Dispose ()
	{
		_subscriber.Unsubscribe<GameEventArgs> (MetagameEvents.AnimationMicroTick);
	}

	public void DoExplosions (int originX, int originY, int distance, Dpad direction, System.Action didFinish)
	{
		_attackingDirection = direction;
		_didFinish = didFinish;
		_originX = originX;
		_originY = originY;
		_distance = distance;
		_isCurrentlyAttacking = true;
		setupExplosions ();
	}

	void onAnimationMicroTick ()
	{
		// The subscription lasts from construction, so ticks before DoExplosions or after
		// completion stop here.
		if (!_isCurrentlyAttacking) {
			return;
		}
		if (_currentlyFocusExplosion < _effects.Length) {
			// New explosion
			int effectX = _originX;
			int effectY = _originY;
			DirectionHelpers.MovePointsInDirection (ref effectX, ref effectY, _attackingDirection, _currentlyFocusExplosion + 1);
			_effects [_currentlyFocusExplosion] = EffectsManager.Instance.CreateEffect ("explosion", effectX, effectY, kNumExplosionAnimationFrames);
			var actor = ActorManager.Instance.GetActor (effectX, effectY);
			if (null != actor) {
				actor.SetHealth (actor.Health - 1, DamageType.Fire);
			}
		}
		// Process all others going out
		for (int i = 0; i < _currentlyFocusExplosion - 1 && i < _effects.Length; i++) {
			if (null == _effects [i]) {
				continue;
			}
			_effects [i].AnimationFrame++;
			if (_effects [i].FinishedAnimating) {
				_effects [i].DestroySelf ();
				_effects [i] = null;
			}
		}
		if (_currentlyFocusExplosion >= _effects.Length && _effects [_effects.Length - 1] == null) {
			_didFinish ();
			_isCurrentlyAttacking = false;
		}
		_currentlyFocusExplosion++;
	}

	void setupExplosions ()
	{
		_currentlyFocusExplosion = 0;
		// The array is reused when the distance is unchanged.
		if (null == _effects || _effects.Length != _distance) {
			_effects = new Effect[_distance];
		}
	}
}
