/*
 * Shows the intro panel when the next level starts, and hides it at startup, when OnHide is called
 * or when escape is pressed.
 */
using UniRx;
using UnityEngine;

public class IntroductionManager : CommandMonoBehaviour {
    [SerializeField] private GameObject _introAnchor;

	private void Awake() {
        this.Subscribe<GameEventArgs>(MetagameEvents.StartNextLevel, _ => onStartNextLevel());
	}
	private void Start() {
		OnHide();
	}

    private void onStartNextLevel() {
		_introAnchor.SetActive(true);
	}
	
	private void OnGUI() {
		if(Input.GetKeyDown("escape")) {
			OnHide();
		}
	}

	public void OnHide() {
		_introAnchor.SetActive(false);
	}
}
