/*
 * Fills a rectangular room of a procedural ship grid by copying a randomly chosen layer from a
 * preloaded tile map into layer 0 of the cell array. Awake registers the singleton and parses each
 * TextAsset into a TMX keyed by asset name, so Generate works only after that. Generate picks a
 * random non-floor group and takes a random layer from it plus that layer's "_meta" companion. It
 * first copies a layer from the matching "floor-" group if one exists, then copies the room layer
 * over it. While copying, metadata IDs mark the player start or randomly turn tiles into the floor
 * ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PCGShipRoomDesigner : MonoBehaviour
{

    [SerializeField]
    private TextAsset[] _tmxFiles;
    [SerializeField]
    private string[] _groupNames;

    /// <summary>
    /// These tile IDs are compared against values in the metadata layer, not the visible layer.
    /// </summary>
    [SerializeField]
    private int _playerStartPosID = 386;
    [SerializeField]
    private int _floorID = 1;
    [SerializeField]
    private int _meta75 = 387;
    [SerializeField]
    private int _meta50 = 388;
    [SerializeField]
    private int _meta25 = 389;

    /// <summary>
    /// Written by copyTiles whenever the player start marker is met. A room without the marker
    /// leaves the previous values in place.
    /// </summary>
    public static int PlayerStartX;
    public static int PlayerStartY;

    /// <summary>
    /// Static access point used by the static methods to reach the serialized IDs and parsed maps.
    /// </summary>
    private static PCGShipRoomDesigner _instance;

    private Dictionary<string, TMX> _tmxFilesByName;

    /// <summary>
    /// Fills in room info for and instance of the PCG Ship Info Layout given a 3d grid with no room generation.
    /// </summary>
    /// <param name="cells"></param>
    /// <param name="info"></param>
    public static void Generate(int[,,] cells, PCGShipInfoLayout.Room info, string tmxFile)
    {
        // The key is a TextAsset name; a name that was not loaded in Awake throws
        // KeyNotFoundException.
        TMX tmx = _instance._tmxFilesByName[tmxFile];

        string groupName;
        // Retries are capped at 100 draws. If every draw is a floor group, the last draw is used
        // anyway and the warning below is logged.
        int breakout = 100;
        do
        {
            groupName = tmx.GetRandomGroup();
            breakout--;
        } while (groupName.Contains("floor") && breakout > 0);

        if (breakout <= 0)
        {
            Log.Warning("Cannot find group that isn't floor in {0}", tmxFile);
        }

        // copy the layer
        string layerName = tmx.GetRandomLayerNameFromGroup(groupName);
        // GetLayer returns null for an unknown name, and GetMetadataForLayer returns null when no
        // "_meta" layer exists; a null meta array is accepted by copyTiles.
        int[,] layer = tmx.GetLayer(layerName);
        int[,] meta  = tmx.GetMetadataForLayer(layerName);

        // check for floor
        string floorGroupName = "floor-" + groupName;
        // For room group "room", this looks up group "floor-room". It returns null when that group
        // does not exist, in which case no floor underlay is copied.
        int[,] floor = tmx.GetRandomLayerFromGroup(floorGroupName);
        if (floor != null)
        {
            copyTiles(cells, floor, null, info.X, info.Y, info.Width, info.Height);
        }

        // Copied after the floor so that non-zero room tiles overwrite it, while zero tiles leave
        // the floor showing through.
        copyTiles(cells, layer, meta, info.X, info.Y, info.Width, info.Height);



    }

    /// <summary>
    /// Only layer 0 of the cell grid is written, and only for cells inside the target rectangle.
    /// </summary>
    private static void copyTiles(int[,,] cells, int[,] src, int[,] meta, int targetX, int targetY, int width, int height)
    {

        for (int y = targetY; y < targetY + height; y++)
        {
            for (int x = targetX; x < targetX + width; x++)
            {
                // Source reads start at offset 1, so the layers must be at least width+1 by
                // height+1. For example, with targetX 10, cell x 10 reads source column 1.
                int xOffset = 1 + x - targetX;
                int yOffset = 1 + y - targetY;

                // A null meta array, as in the floor pass, makes every cell count as having no
                // metadata.
                int metaID = (meta == null) ? 0 : meta[xOffset, yOffset];
                if (metaID == _instance._playerStartPosID)
                {
                    // The start marker does not skip the tile copy below, so the source tile is
                    // still placed at this cell.
                    PlayerStartX = x;
                    PlayerStartY = y;

                    // fall throughs
                }
                else if (metaID == _instance._meta75)
                {
                    // One chance in four of placing floor and skipping the source tile, so the
                    // tile survives about 75% of the time. meta50 uses one in two, and meta25
                    // places floor three times in four.
                    if (UnityEngine.Random.Range(0, 4) == 0)
                    {
                        cells[x, y, 0] = _instance._floorID;
                        continue;
                    }
                }
                else if (metaID == _instance._meta50)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        cells[x, y, 0] = _instance._floorID;
                        continue;
                    }
                }
                else if (metaID == _instance._meta25)
                {
                    if (UnityEngine.Random.Range(0, 4) != 0)
                    {
                        cells[x, y, 0] = _instance._floorID;
                        continue;
                    }
                }
                else if (metaID != 0)
                {
                    Log.Warning("Cannot process meta ID={0} at {1}, {2}", metaID, x, y);
                }

                // A zero source tile leaves whatever the cell already held, such as the floor
                // underlay.
                int tileID = src[xOffset, yOffset];
                if (tileID != 0)
                {
                    cells[x, y, 0] = tileID;
                }
            }
        }
    }

    /// <summary>
    /// Must run before any Generate call, because _instance and the map dictionary are set only
    /// here.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        _tmxFilesByName = new Dictionary<string, TMX>();
        for (int i = 0; i < _tmxFiles.Length; i++)
        {
            TextAsset tmxFile = _tmxFiles[i];
            // Maps are keyed by asset name, so two assets with the same name make Dictionary.Add
            // throw.
            _tmxFilesByName.Add(tmxFile.name, new TMX(tmxFile.text));
        }
    }
}
