/*
 * Fits an orthographic camera to a fixed visible width and follows a target each frame. recalc
 * runs at start, on entering Play and at each new level. LateUpdate then keeps the camera three
 * units right of the target, at the target's height, whenever a target is set.
 */
using UnityEngine;

public class CameraManager : CommandMonoBehaviour {
	public static CameraManager Instance;
	public GameObject watchTarget;
	public float maxAllowableDistance;
	public float upperEdge, lowerEdge, leftEdge, rightEdge;
	public float ScreenWidth = 10f;
	public float rightEdgeBorder = 2f;

	public void DbgReattach() {
		recalc();
	}


	void Awake() {
		Instance = this;
		this.Subscribe<GameEventArgs>(MetagameEvents.StartNextLevel, _ => onStartNextLevel());
		this.Subscribe<GameEventArgs<GameplaySubstate>>(MetagameEvents.GameplaySubstateTransition,
			a => onGameplaySubstateTransition(a.Value));
	}

	void Start() {
		recalc();
	}

	void onGameplaySubstateTransition(GameplaySubstate substate) {
		if (substate == GameplaySubstate.Play) {
			recalc();
		}
	}

	void recalc() {
		Vector3 v = transform.position;
        // Each call also lowers y by another 0.01, cumulatively.
        v.x = Settings.GenerateSegmentWidth/2 - .5f;

        v.y -= 0.01f;
        transform.position = v;

	    
		Camera c = Camera.main;
		float currentHeight = c.orthographicSize * 2f;
		float newWidth = currentHeight * c.aspect;
		// Example: size 5 at aspect 1.6 shows 16 units; scaling by 10/16 gives size 3.125, which
		// shows exactly the ScreenWidth of 10.
		if (newWidth != ScreenWidth) {
			c.orthographicSize *= ScreenWidth / newWidth;
			currentHeight = c.orthographicSize * 2f;
		}
        
		newWidth = currentHeight * c.aspect;

        upperEdge = Settings.GenerateSegmentHeight - (currentHeight / 2f) - .5f;
        lowerEdge = (currentHeight / 2f) - .5f;
        leftEdge = newWidth / 2f - .5f;
	    rightEdge = rightEdgeBorder + Settings.GenerateSegmentWidth - newWidth / 2f - .5f;
    }

    void LateUpdate() {
		moveCamera();
	}

	void moveCamera() {
		if (watchTarget != null) {
			var lookAt = watchTarget.transform.position;
			var target = transform.position;
			target.y = lookAt.y;
			target.x = lookAt.x + 3f;
			transform.position = target;
		}
	}
	
    void onStartNextLevel() {
		recalc();
		moveCamera();
    }
}
