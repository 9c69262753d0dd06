/*
 * Stores the high score and the sound and music switches in Unity PlayerPrefs, and each setter
 * calls PlayerPrefs.Save so a change is written at once.
 */
using UnityEngine;

public static class PersistentData
{
	public static int HighScore {
		get {
			return PlayerPrefs.GetInt("high_score", 0);
		}
		set {
			PlayerPrefs.SetInt("high_score", value);
			PlayerPrefs.Save ();
		}
	}
	
	public static bool TutorialHasBeenCompleted {
		get {
			return true;

		}
		set {
			PlayerPrefs.SetInt("tutorial_has_been_completed", value? 1: 0);
			PlayerPrefs.Save ();
		}
	}

	public static bool SoundIsOn {
		get {
			// A missing key defaults to 1, so sound counts as on until it is turned off.
			return PlayerPrefs.GetInt("settings_sound_is_on", 1) != 0;
		}
		set {
			PlayerPrefs.SetInt("settings_sound_is_on", value? 1: 0);
			PlayerPrefs.Save ();
		}
	}

	public static bool MusicIsOn {
		get {
			return PlayerPrefs.GetInt("settings_music_is_on", 1) != 0;
		}
		set {
			PlayerPrefs.SetInt("settings_music_is_on", value? 1: 0);
			PlayerPrefs.Save ();
		}
	}
}
