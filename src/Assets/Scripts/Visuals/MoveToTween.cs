using System;
using UnityEngine;

/// <summary>
/// Moves an object's local position to a target over a duration of game time, then calls its OnFinish action once and goes away.
/// </summary>
public class MoveToTween : MonoBehaviour
{
	Vector3 _from, _to;
	float _startTime, _duration;
	Action _onFinish;

	public static MoveToTween Run(GameObject target, Vector3 localTarget, float duration)
	{
		var tween = target.AddComponent<MoveToTween>();
		tween._from = target.transform.localPosition;
		tween._to = localTarget;
		tween._startTime = Time.time;
		tween._duration = duration;
		return tween;
	}

	public void OnFinish(Action action)
	{
		_onFinish = action;
	}

	void Update()
	{
		float t = _duration <= 0 ? 1 : (Time.time - _startTime) / _duration;
		if (t < 1) {
			transform.localPosition = _from + (_to - _from) * t;
			return;
		}
		transform.localPosition = _to;
		enabled = false;
		Destroy(this);
		if (_onFinish != null) {
			_onFinish();
		}
	}
}
