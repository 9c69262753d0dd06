using System;
using UnityEngine;
using PixGUI;

/// <summary>
/// this class will just wait for the onscreen text to instruct the player that he died before restarting the level
/// </summary>
public class SubstatePlay_Gameover : CommandMonoBehaviour
{


    [SerializeField]
    private ClicklineWindow _menu;

    private void Awake()
    {
        // just for fun do this on the awake
        _menu.AddLine("You just died!", false);
        // A blank, non-clickable spacer between the message and the button.
        _menu.AddLine(string.Empty, false);
        _menu.AddLine("> > That sucks! < <");
        // The handler matches on the line's text, so a button label without "sucks" would not end
        // the game over.
        _menu.Accept = delegate(string msg)
        {
            onAcceptMenu(msg);
        };




        this.Subscribe<GameEventArgs<GameplaySubstate>>(MetagameEvents.GameplaySubstateTransition,
            a => onGameplaySubstateTransition(a.Value));
        this.Subscribe<GameEventArgs<GameState>>(MetagameEvents.GameStateTransition, a => onGameStateTransition(a.Value));
        
    }

    private void onAcceptMenu(string msg)
    {
        if (msg.Contains("sucks"))
        {
            Log.Trace("User has accepted the gameover state");
            World.Instance.DoGameoverCleanup();
            MetagameEvents.GameStateTransition.Publish(new GameEventArgs<GameState>(GameState.Intro));
        }
    }

    /// <summary>
    /// Visible only while the gameplay substate is Gameover.
    /// </summary>
    private void onGameplaySubstateTransition(GameplaySubstate substate)
    {
        gameObject.SetActive(substate == GameplaySubstate.Gameover);
    }

    /// <summary>
    /// Any top-level state change hides this screen, whatever the new state is.
    /// </summary>
    private void onGameStateTransition(GameState state)
    {
        gameObject.SetActive(false);
    }
}
