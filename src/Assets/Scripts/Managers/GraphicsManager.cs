/*
 * Publishes animation tick and micro-tick events at rates set in Settings and counts how many of
 * each have fired.
 */
using UniRx;
using UnityEngine;

public class GraphicsManager : CommandMonoBehaviour {
    public static GraphicsManager Instance;

    public int animationTick;
    public int animationMicroTick;

    private float timeElapsed;
    private bool tickA;

    private void Awake() {
        Instance = this;
		animationTick = 0;
    }
    private void Start() {
        timeElapsed = Time.time;
    }
    private void Update() {
		// A tick fires when scaled time crosses a whole number between frames: at 4 per second,
		// 0.24s to 0.26s goes from 0.96 to 1.04, so 0 becomes 1. At most one fires per frame.
		if((int)(Time.time * Settings.AnimationTicksPerSecond) > (int)(timeElapsed * Settings.AnimationTicksPerSecond)) {
			tickA = !tickA;
			MetagameEvents.AnimationTick.Publish(new GameEventArgs<bool>(tickA));
			animationTick++;
		}
		if((int)(Time.time * Settings.AnimationMicroTicksPerSecond) > (int)(timeElapsed * Settings.AnimationMicroTicksPerSecond)) {
			MetagameEvents.AnimationMicroTick.Publish(GameEventArgs.Empty);
			animationMicroTick++;
		}
		timeElapsed = Time.time;
    }
}
