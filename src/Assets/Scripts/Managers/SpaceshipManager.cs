/*
 * Owns the spaceship object for each level: it is instantiated after the procedural design
 * finishes, parented under the world anchor if one is set, and destroyed on EndCurrentLevel. It
 * also listens for the player clearing an action selection; when that happens it sets every tile
 * back to Active and stores none as the player's awaiting action.
 */
using UnityEngine;
using Vexe.Runtime.Extensions;

public class SpaceshipManager : CommandMonoBehaviour
{
    #region Fields

    public static SpaceshipManager Instance;

    [SerializeField]
    Transform _spaceshipPrefab;

    [SerializeField]
    GameObject _worldAnchor;

    GameObject _spaceshipAnchor;

    public Spaceship Spaceship;

    #endregion

    #region Unity Methods

    void Awake()
    {
        Instance = this;

        this.Subscribe<GameEventArgs>(MetagameEvents.PCGHasDesignedEverything, _ => onPCGHasDesignedEverything());
        this.Subscribe<GameEventArgs>(MetagameEvents.EndCurrentLevel, _ => onEndCurrentLevel());
        this.Subscribe<GameEventArgs<Ability>>(MetagameEvents.PlayerSelectAction, a => onPlayerSelectAction(a.Value));
    }

    #endregion

    #region Event Handlers

    private void onPCGHasDesignedEverything()
    {
        // A fresh instance is created for each PCGHasDesignedEverything event, and the field
        // tracks only the latest one, which is the one onEndCurrentLevel destroys.
        _spaceshipAnchor = Instantiate(_spaceshipPrefab).gameObject;
        _spaceshipAnchor.name = "Spaceship";

        if (_worldAnchor != null)
        {
            _spaceshipAnchor.transform.parent = _worldAnchor.transform;
        }

        Spaceship = _spaceshipAnchor.GetComponent<Spaceship>();
    }

    void onEndCurrentLevel()
    {
        Destroy(_spaceshipAnchor);
        _spaceshipAnchor = null;
    }

    void onPlayerSelectAction(Ability action)
    {
        if (action == Ability.none)
        {
            Actor p = ActorManager.Instance.Player;

            // Tiles are reset before the player's awaiting action is cleared.
            WorldHelpers.SetAllTilesToState(TileState.Active);

            p.AwaitingAction = action;
        }
    }
    #endregion
}
