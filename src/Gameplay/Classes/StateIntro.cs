/*
 * Shows the title screen's anchor object at start and whenever the game state switches back to
 * Intro, and hides it for every other state. On update, if player prefs hold a non-empty
 * "saved-game" string, it publishes load, switch-to-Gameplay and redraw events in that order,
 * skipping the title screen.
 */
using System;
using UnityEngine;

/// <summary>
/// Central system responsible for showing the title screen.
/// </summary>
public class StateIntro : CommandMonoBehaviour
{
    public GameObject introAnchor;

    private bool firstFrame = true;

    #region MonoBehavior Stuff

    new void Awake()
    {
        // The subscription is made in Awake, so the anchor follows state changes published by any
        // component's Start or Update, including this class's own autoload.
        this.Subscribe<GameEventArgs<GameState>>(MetagameEvents.GameStateTransition, a => onGameStateTransition(a.Value));
    }

    // Use this for initialization
    void Start()
    {
        introAnchor.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // The firstFrame flag is cleared only when a save exists, so the autoload fires at most
        // once. Without a save the check repeats every frame and never fires.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("saved-game")) && firstFrame)
        {
            firstFrame = false;
            MetagameEvents.LoadGame.Publish(GameEventArgs.Empty);
            MetagameEvents.GameStateTransition.Publish(new GameEventArgs<GameState>(GameState.Gameplay));
            MetagameEvents.RedrawUINeeded.Publish(GameEventArgs.Empty);
        }
    }

    #endregion

    public void onBtnStartGame()
    {
        LevelManager.StartNewGame();
    }

    /// <summary>
    /// Intro shows the anchor, and any other state hides it.
    /// </summary>
    private void onGameStateTransition(GameState newState)
    {
        if (newState == GameState.Intro)
        {
            introAnchor.SetActive(true);
        }
        else
        {
            introAnchor.SetActive(false);
        }
    }
}
