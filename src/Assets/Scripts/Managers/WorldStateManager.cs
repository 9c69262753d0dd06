/*
 * Holds the player's place in the world: region coordinates, threat level, biome, depth and a
 * start position. SetNewRegionDetails wraps coordinates around the world edges and updates threat,
 * depth and biome only when they are given. A new non-empty biome also becomes the current
 * spritesheet. Descend and Ascend change the depth and publish RedrawAll only when crossing
 * between 0 and 1, and a new game resets depth and biome but keeps region and threat.
 */
using UnityEngine;
using Vexe.Runtime.Extensions;

public class WorldStateManager : CommandMonoBehaviour
{
    #region Fields

    public static WorldStateManager Instance;

    [SerializeField]
    int _regionX;

    [SerializeField]
    int _regionY;

    [SerializeField]
    int _threatLevel;
    
    [SerializeField]
    int _regionPlayerStartX;

    [SerializeField]
    int _regionPlayerStartY;

    [SerializeField]
    int _depth;

    [SerializeField]
    string _biome;

    #endregion

    #region Properties

    public int RegionX
    {
        get { return _regionX; }
    }

    public int RegionY
    {
        get { return _regionY; }
    }

    public int Depth
    {
        get { return _depth; }
    }

    public int ThreatLevel
    {
        get { return _threatLevel; }
    }

    public string Biome
    {
        get { return _biome; }
    }

    public int RegionPlayerStartX
    {
        get { return _regionPlayerStartX; }
    }

    public int RegionPlayerStartY
    {
        get { return _regionPlayerStartY; }
    }

    #endregion 

    #region Unity Methods

    void Awake()
    {
        Instance = this;

        this.Subscribe<GameEventArgs>(MetagameEvents.StartNewGame, _ => onStartNewGame());
    }

    #endregion 

    #region Methods

    public void SetPlayerStartRegion(int x, int y)
    {
        _regionPlayerStartX = x;
        _regionPlayerStartY = y;
    }

    public void Descend()
    {
        _depth++;

        // Only the step from 0 to 1 triggers a redraw; going from 1 to 2 does not.
        if (_depth == 1)
            MetagameEvents.RedrawAll.Publish(GameEventArgs.Empty);
    }

    public void Ascend()
    {
        _depth--;

        // Only the step back to 0 triggers a redraw; going from 2 to 1 does not.
        if (_depth == 0)
            MetagameEvents.RedrawAll.Publish(GameEventArgs.Empty);
    }

    /// <summary>
    /// Sets region detail, mostly for PCG. Certain region details can be automatically wrapped to other side of world.
    /// </summary>
    public void SetNewRegionDetails(int x, int y, int threat = -1, string biome = null, int depth = -1)
    {        
        // Wraps by one world width: with a width of 10, x=-1 becomes 9 and x=10 becomes 0. Values
        // more than one width out of range stay outside it.
        if (x < 0)
            x += Settings.PCGWorldWidthInRegions;
        if (y < 0) 
            y += Settings.PCGWorldHeightInRegions;
        
        if (x >= Settings.PCGWorldWidthInRegions)
            x -= Settings.PCGWorldWidthInRegions;
        if (y >= Settings.PCGWorldHeightInRegions)
            y -= Settings.PCGWorldHeightInRegions;

        _regionX = x;
        _regionY = y;

        // A negative threat or depth keeps the current value, so -1 means unchanged.
        if (threat >= 0)
            _threatLevel = threat;

        if (depth > -1)
            _depth = depth;

        // A null or empty biome leaves both the biome and the spritesheet as they are. Setting the
        // spritesheet publishes its own replacement event.
        if (_biome != biome && !string.IsNullOrEmpty(biome))
        {
            _biome = biome;
            SpritesheetManager.Instance.CurrentSpritesheet = biome;
        }
    }

    #endregion

    #region Event Handlers

    void onStartNewGame()
    {
        _depth = 0;
        // Clearing the biome makes the next non-empty biome apply even if it matches the previous
        // game's.
        _biome = null;
    }

    #endregion
}
