/*
 * Tracks the current level number through a static instance; Reset starts it at 1 and NextLevel
 * adds one.
 */
using UniRx;
using UnityEngine;

public class GameStatsManager : CommandMonoBehaviour {
	public static GameStatsManager Instance;

	[SerializeField] private int _currentLevel;

	public int CurrentLevel { get { return _currentLevel; } }
	
	public void Reset() {
		_currentLevel = 1;
	}
	
	public void NextLevel() {
		_currentLevel++;
	}
	
	private void Awake() {
		Instance = this;
	}
}
