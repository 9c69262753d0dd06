/*
 * Shows the game-over popup only while the state is Gameover, hides it otherwise, and ends the
 * game from its button.
 */
using UniRx;
using UnityEngine;

public class GameoverManager : CommandMonoBehaviour {
	public static GameoverManager Instance;
	
    [SerializeField] private GameObject _popupAnchor;

	public void onBtnGameover() {
		LevelManager.EndCurrentGame();
	}

	private void Awake() {
		Instance = this;

        this.Subscribe<GameEventArgs<GameState>>(MetagameEvents.GameStateTransition, a => onGameStateTransition(a.Value));
	}
	private void onGameStateTransition(GameState state) {
		_popupAnchor.SetActive(state == GameState.Gameover);
	}
}
