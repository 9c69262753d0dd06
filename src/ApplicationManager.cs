/*
 * Saves the game immediately whenever the application reports that it is being paused.
 */
using UnityEngine;

public class ApplicationManager : CommandMonoBehaviour {
    void OnApplicationPause(bool paused) {
        if (paused) {
            GameSavingManager.SaveNow();
        }
    }
}
