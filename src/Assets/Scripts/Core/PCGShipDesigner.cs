/*
 * Builds the complete tile grid for a level's ship. generate sizes the ship from the current game
 * level plus random variance and asks PCGShipLayoutDesigner for a grid of rooms. It stamps each
 * room, a bridge at the left edge and an engine room right of the rightmost filled tile into a
 * layered int grid, then adds walls and converts tile ids into CellInfo objects. Cells whose tile
 * carries an actor become clear floor, and their actor names are collected for ActorManager. Doors
 * and autotiling run last on the CellInfo grid, the player start is copied from
 * PCGShipRoomDesigner into static fields, and Create relies on Awake having stored the instance.
 */
using UnityEngine;
using Vexe.Runtime.Extensions;

public class PCGShipDesigner : MonoBehaviour
{
    #region Fields

    static PCGShipDesigner _instance;

    [SerializeField]
    PCGShipInfoDesigner _info;

    [SerializeField]
    int _minShipWidth;    

    [SerializeField]
    int _minShipHeight;

    [SerializeField]
    int _shipWidthVariance;

    [SerializeField]
    int _shipHeightVariance;

    [SerializeField]
    int _shipAddWidthPerLevel;

    [SerializeField]
    int _shipAddHeightPerLevel;

    [SerializeField]
    int _bridgeWidth = 8;

    [SerializeField]
    int _bridgeHeight = 10;

    [SerializeField]
    int _engineRoomWidth;

    [SerializeField]
    int _engineRoomHeight;

    /// <summary>
    /// Overwritten at the end of each generate call; PCGManager reads these after Create returns.
    /// </summary>
    public static int PlayerStartX;
    public static int PlayerStartY;

    #endregion

    #region Unity Methods

    void Awake()
    {
        _instance = this;
    }

    #endregion

    #region Methods

    public static CellInfo[,] Create()
    {
        return _instance.generate();
    }
    CellInfo[,] generate()
    {

        // -------------------------------------------------------------------
        //   Boilerplate
        // -------------------------------------------------------------------
        _info = new PCGShipInfoDesigner();
        _info.GameLevel = GameStatsManager.Instance.CurrentLevel;

        int level = _info.GameLevel;
        // Width is the minimum plus a random 0..variance (inclusive) plus growth for each level
        // beyond the first. With min 20, variance 4 and 3 added per level, level 3 gives 26 to 30
        // before the bridge offset is added.
        _info.Width = UnityEngine.Random.Range(0, _shipWidthVariance +1) + _minShipWidth + _shipAddWidthPerLevel*(level - 1);
        _info.Height = UnityEngine.Random.Range(0, _shipHeightVariance + 1) + _minShipHeight + _shipAddHeightPerLevel * (level - 1);

        // Adds columns for the bridge and engine room plus two spare; with bridge 8 and engine 6
        // that is 16 extra columns. engineOffset is zero, so the height is unchanged.
        int bridgeOffset = _bridgeWidth + _engineRoomWidth + 2;
        int engineOffset = 0;
        _info.Width += bridgeOffset;
        _info.Height += engineOffset;
        
        int w = _info.Width;
        int h = _info.Height;
        // -------------------------------------------------------------------

        // -------------------------------------------------------------------
        //    Create all of the cells based on the rooms, as well as other structures
        // -------------------------------------------------------------------
        string[,] actors = new string[w, h];
        

        Log.Trace("Layout info: {0}", _info);
        // Rooms start after the bridge's columns (paddingX = bridge width + 1) and are fitted
        // within the width left after removing bridgeOffset.
        PCGShipInfoLayout layout = PCGShipLayoutDesigner.Generate(_info, _bridgeWidth + 1, 0, w-bridgeOffset, h-engineOffset);
        
        // The third dimension holds two layers. Layer 0 is the one read later as the tile id, and
        // a 0 there counts as empty for FindRightmostNonEmptyTile.
        int[, ,] cells = new int[w, h, 2];
        for (int q = 0; q < layout.Rooms.Length; q++)
        {
            PCGShipInfoLayout.Room r = layout.Rooms[q];

            // The prefab is chosen by width alone: 5-wide rooms get "ship_5_5" and every other
            // width gets "ship_7_7".
            string randomRoomPrefab = r.Width == 5 ? "ship_5_5" : "ship_7_7";

            
            PCGShipRoomDesigner.Generate(cells, r, randomRoomPrefab);
        }

        //Make room for the bridge and the engines
        PCGShipInfoLayout.Room[] CpyLayoutRoomsAndAddBigRooms = new PCGShipInfoLayout.Room[layout.Rooms.Length + 2];
        for (int q = 0; q < layout.Rooms.Length; q++)
            CpyLayoutRoomsAndAddBigRooms[q] = layout.Rooms[q];

        layout.Rooms = CpyLayoutRoomsAndAddBigRooms;

        //bridge
        PCGShipInfoLayout.Room bridge = new PCGShipInfoLayout.Room
        {
              X = 1
            , Y = (h/2) - (_bridgeHeight / 2)
            , Width = _bridgeWidth
            , Height = _bridgeHeight
            , Function = "bridge"
        };

        PCGShipRoomDesigner.Generate(cells, bridge, "bridge");
        layout.Rooms[layout.Rooms.Length - 2] = bridge;

        //engine
        int right = PCGRoomExtender.FindRightmostNonEmptyTile(cells);

        PCGShipInfoLayout.Room engines = new PCGShipInfoLayout.Room
        {
              X = right + 2
            , Y = (h/2) - (_engineRoomHeight / 2)
            , Width = _engineRoomWidth
            , Height = _engineRoomHeight
            , Function = "engines"
        };

        PCGShipRoomDesigner.Generate(cells, engines, "engines");
        layout.Rooms[layout.Rooms.Length - 1] = engines;
        
        
        PCGWallGenerator.AddWalls(cells);
        
        CellInfo[,] structures = new CellInfo[w, h];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
            {
                // Only layer 0 is converted into CellInfo; the other layer is not read here.
                int tmxId = cells[x, y, 0];
                CellInfo ci = CellInfoFactory.CreateFromTmxId(tmxId);

                //on MOST of cells, an actor might spawn. We need to grab the actor name and push it into our collection
                if (!string.IsNullOrEmpty(ci.actor))
                {
                    // A tile that carries an actor becomes tile id 1, and its actor name goes into
                    // the actors grid at the same coordinates.
                    structures[x, y] = CellInfoFactory.CreateFromTmxId(1); //make that clear floor
                    actors[x, y] = ci.actor;
                }
                else
                    structures[x, y] = ci;
            }

        // Doors need the final CellInfo grid and the full room list, including the bridge and
        // engines. Autotiling runs afterwards so that the tiles PlaceDoors writes are included in
        // neighbour matching.
        PCGDoorDesigner.PlaceDoors(layout, structures);
        PCGAutotiler.Autotile(structures);
        
        
        ActorManager.Instance.AllStartingActorNames = actors;

        // -------------------------------------------------------------------
        PlayerStartX = PCGShipRoomDesigner.PlayerStartX;
        PlayerStartY = PCGShipRoomDesigner.PlayerStartY;

        return structures;
    }

    #endregion
}
