/*
 * Holds tuning values for projectiles, slides, air suction and bashes, and caps the frame rate on
 * Awake.
 */
using UniRx;
using UnityEngine;

public class GameFeelManager : CommandMonoBehaviour {
	public static GameFeelManager instance;

	public float projectileSpeed = 5.0f;
	public float slideDelay;
	public float airflowSuctionDelay;
	public float bashDelay = 0.08f;
    
    private void Awake() {
        instance = this;
        Application.targetFrameRate = Settings.TargetFPS;
    }
}
