/*
 * Drives the gameplay sidebar: it is shown only in Gameplay, keeps the health and oxygen labels
 * current, and maps button names to player actions. While any action other than none is selected,
 * the strip, clothe, vent, fill and thrust buttons are hidden and only cancel shows. Selecting
 * none or reaching the Ending turn phase brings back vent and fill, with labels that fall back to
 * "Pass", and shows thrust only when it can be used. Cancel publishes a none selection, which
 * comes back through the same handler.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PixGUI;
using Vexe.Runtime.Helpers;

public class SidebarManager : CommandMonoBehaviour
{
    public static SidebarManager Instance;

    /// <summary>
    /// The container object for the sidebar buttons.
    /// </summary>
    [SerializeField]
    GameObject _sidebarAnchor;

    [SerializeField]
    Text _healthLabel;

    [SerializeField]
    Text _oxygenLabel;


    [SerializeField]
    GameObject _stripAnchor;

    [SerializeField]
    GameObject _clotheAnchor;

    [SerializeField]
    GameObject _ventAnchor;

    [SerializeField]
    GameObject _fillAnchor;

    [SerializeField]
    GameObject _thrustAnchor;

    [SerializeField]
    GameObject _cancelAnchor;



    [SerializeField]
    Text _txtStrip;

    [SerializeField]
    Text _txtClothe;

    [SerializeField]
    Text _txtVent;

    [SerializeField]
    Text _txtFill;


    [SerializeField]
    Text _txtThrust;

    static Dictionary<string, int> br;

    #region Unity Methods

    void Awake()
    {
        Instance = this;

        this.Subscribe<GameEventArgs<GameState>>(MetagameEvents.GameStateTransition, a => onGameStateTransition(a.Value));
        this.Subscribe<GameEventArgs>(MetagameEvents.PlayerHealthOrOxygenChanged, _ => onPlayerHealthOrOxygenChanged());
        this.Subscribe<GameEventArgs<TurnPhase>>(MetagameEvents.NextTurnPhase, a => onNextTurnPhase(a.Value));
        this.Subscribe<GameEventArgs<Ability>>(MetagameEvents.PlayerSelectAction, a => onPlayerSelectAction(a.Value));
    }

    void Start()
    {
        _cancelAnchor.SetActive(false);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Receives the button's string argument, and names not listed are ignored. The utility buttons
    /// map to slot indices 0 to 3.
    /// </summary>
    public void btnSidebarButtonPressed(string btn)
    {
        switch (btn)
        {
            case "strip": PlayerActionHelper.TryStrip(); break;
            case "clothe": PlayerActionHelper.TryClothe(); break;
            case "vent": PlayerActionHelper.TryVent(); break;
            case "fill": PlayerActionHelper.TryFill(); break;
            case "thrust": PlayerActionHelper.TryThrust(); break;

            case "help": PlayerActionHelper.TryHelp(); break;

            case "utility0": PlayerActionHelper.TryUseUtility(0); break;
            case "utility1": PlayerActionHelper.TryUseUtility(1); break;
            case "utility2": PlayerActionHelper.TryUseUtility(2); break;
            case "utility3": PlayerActionHelper.TryUseUtility(3); break;

            case "cancel":
                // Publishing none also reaches onPlayerSelectAction here, which recalculates the
                // buttons, and SpaceshipManager, which resets the tiles.
                MetagameEvents.PlayerSelectAction.Publish(new GameEventArgs<Ability>(Ability.none));
                break;
        }
    }

    #endregion

    #region Event Handlers

    void onGameStateTransition(GameState state)
    {
        // Runs on every state change, so the sidebar hides outside Gameplay; stats are refreshed
        // only when it becomes visible.
        _sidebarAnchor.SetActive(state == GameState.Gameplay);
        if (state == GameState.Gameplay)
            setupStats();
    }

    void onPlayerHealthOrOxygenChanged()
    {
        setupStats();
    }

    void onNextTurnPhase(TurnPhase phase)
    {
        // Only the Ending phase recalculates availability; other phases leave the buttons as they
        // are.
        if (phase == TurnPhase.Ending)
            recalcAll();
    }

    void onPlayerSelectAction(Ability action)
    {
        if (action == Ability.none)
            recalcAll();
        else
        {
            _stripAnchor.SetActive(false);
            _clotheAnchor.SetActive(false);
            _ventAnchor.SetActive(false);
            _fillAnchor.SetActive(false);
            _thrustAnchor.SetActive(false);

            _cancelAnchor.SetActive(true);
        }

    }

    #endregion

    /// <summary>
    /// Reads the player directly, so ActorManager.Instance.Player must be set whenever Gameplay
    /// begins or health changes.
    /// </summary>
    void setupStats()
    {
        Actor p = ActorManager.Instance.Player;
        _healthLabel.text = p.Health.ToString();
        _oxygenLabel.text = p.Oxygen.ToString();
    }

    void recalcAll()
    {
        setupStats();

        _cancelAnchor.SetActive(false);

        // A vent or fill button whose action is unavailable still shows, labelled "Pass".
        _txtVent.text = PlayerActionHelper.CanVentAir() ? "Vent Air" : "Pass";
        _txtFill.text = PlayerActionHelper.CanFillAir() ? "Fill Air" : "Pass";

        _ventAnchor.SetActive(true);
        _fillAnchor.SetActive(true);
        _thrustAnchor.SetActive(PlayerActionHelper.canUseThrust());
    }
}
