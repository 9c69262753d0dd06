/*
 * Drives the gameplay screen by reacting to metagame events. It shows the play screen anchor when
 * a level starts or a save loads, and hides it in initialization phase 4 or when the game leaves
 * the Gameplay state. Starting a level, loading and starting a new game each publish a switch to
 * the Play substate. It also stores the ability from the latest PlayerSelectAction event.
 */
using System;
using UnityEngine;

/// <summary>
/// Central system responsible for initializing all gameplay-time functions
/// </summary>
public class StatePlay : CommandMonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points to the most recently awakened instance.
    /// </summary>
    public static StatePlay Instance;

    public GameObject worldAnchor;

    public MonoHealthBar healthBar;

    public GameObject PlayScreenAnchor;

    public Questions questions;

    public float timeUntilNextSlide = 1f;
    public float slideDistance = 0.34f;


    [SerializeField]
    private Ability currentAction = Ability.none;
    /// <summary>
    /// Read-only view of the selected ability. It is reset to none on level start and on load, and
    /// set only by PlayerSelectAction events.
    /// </summary>
    public Ability CurrentPlayerAction
    {
        get
        {
            return currentAction;
        }
    }


    #region MonoBehavior Stuff

    /// <summary>
    /// All handlers are registered here, so events published before this object wakes are not seen.
    /// </summary>
    new void Awake()
    {
        Instance = this;
        this.Subscribe<GameEventArgs>(MetagameEvents.StartNextLevel, _ => onStartNextLevel());
        this.Subscribe<GameEventArgs<GameState>>(MetagameEvents.GameStateTransition, a => onGameStateTransition(a.Value));
        this.Subscribe<GameEventArgs<int>>(MetagameEvents.GameInitialization, a => onGameInitialization(a.Value));
        this.Subscribe<GameEventArgs<Ability>>(MetagameEvents.PlayerSelectAction, a => onPlayerSelectAction(a.Value));
        this.Subscribe<GameEventArgs>(MetagameEvents.StartNewGame, _ => onStartNewGame());
        this.Subscribe<GameEventArgs>(MetagameEvents.LoadGame, _ => onLoadGame());

    }

    /// <summary>
    /// Only phase 4 has an effect here; every other initialization phase is ignored.
    /// </summary>
    private void onGameInitialization(int phase)
    {
        if (phase == 4)
        {
            PlayScreenAnchor.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the screen and clears the selected ability before announcing the Play substate, so
    /// listeners of that event see a cleared action.
    /// </summary>
    private void onStartNextLevel()
    {
        PlayScreenAnchor.SetActive(true);
        currentAction = Ability.none;
        MetagameEvents.GameplaySubstateTransition.Publish(new GameEventArgs<GameplaySubstate>(GameplaySubstate.Play));
       
    }

    private void onLoadGame()
    {
        PlayScreenAnchor.SetActive(true);
        currentAction = Ability.none;
        // Loading happens before the Play substate is published, so substate listeners run after
        // the saved state has been applied.
        GameLoadingManager.LoadNow();
        MetagameEvents.GameplaySubstateTransition.Publish(new GameEventArgs<GameplaySubstate>(GameplaySubstate.Play));
    }

    /// <summary>
    /// Unlike level start and load, this neither shows the anchor nor clears the selected ability.
    /// </summary>
    private void onStartNewGame()
    {
        MetagameEvents.GameplaySubstateTransition.Publish(new GameEventArgs<GameplaySubstate>(GameplaySubstate.Play));
    }

    private void onPlayerSelectAction(Ability action)
    {
        currentAction = action;
    }

    /// <summary>
    /// Leaving Gameplay hides the screen, but entering Gameplay does not show it; showing it is
    /// left to the level-start and load handlers.
    /// </summary>
    private void onGameStateTransition(GameState newState)
    {
        if (newState != GameState.Gameplay)
        {
            PlayScreenAnchor.SetActive(false);
        }
    }

    #endregion
}
