/*
 * Holds the current level's cell grid. On SetupNextLevel it generates a new ship and copies the
 * player start, then publishes PCGHasDesignedEverything, which SpaceshipManager handles by
 * instantiating the spaceship.
 */
using UnityEngine;

public class PCGManager : CommandMonoBehaviour
{
    #region Fields

    public static PCGManager Instance;
    public CellInfo[,] Cells;
    public int PlayerStartX = 3;
    public int PlayerStartY = 3;

    #endregion

    #region Properties

    /// <summary>
    /// Width and Height are valid only after the first SetupNextLevel has filled Cells.
    /// </summary>
    public int Width
    {
        get { return Cells.GetLength(0); }
    }

    public int Height
    {
        get { return Cells.GetLength(1); }
    }

    #endregion
    
    #region Unity Methods

    void Awake()
    {
        Instance = this;

        this.Subscribe<GameEventArgs>(MetagameEvents.SetupNextLevel, _ => onSetupNextLevel());
    }

    #endregion

    #region Event Handlers

    void onSetupNextLevel()
    {
        Cells = PCGShipDesigner.Create();
        PlayerStartX = PCGShipDesigner.PlayerStartX;
        PlayerStartY = PCGShipDesigner.PlayerStartY;
        MetagameEvents.PCGHasDesignedEverything.Publish(GameEventArgs.Empty);
    }

    #endregion
}
