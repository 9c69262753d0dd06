/*
 * Parses a tile map exported as JSON, read with LitJson, into tile grids keyed by layer name. It
 * sorts layers into groups named by the text before the first underscore. Layers whose names end
 * in "_meta" are stored but kept out of groups, and GetMetadataForLayer fetches them by name
 * alongside their layer. The random accessors use UnityEngine.Random to pick a group, or a layer
 * within a group, for procedural generation.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;


public class TMX
{

    [SerializeField]
    private int _width;
    [SerializeField]
    private int _height;

    /// <summary>
    /// Maps each group name to the layer names in it, in file order.
    /// </summary>
    private Dictionary<string, string[]> _groups;
    /// <summary>
    /// Holds every stored layer, including "_meta" ones; grids are indexed [x, y] with y = 0 at the
    /// bottom.
    /// </summary>
    private Dictionary<string, int[,]> _layersByName;
    /// <summary>
    /// Indexed by position in the file, so skipped layers leave null slots.
    /// </summary>
    private int[][,] _layers;
    /// <summary>
    /// Group names in order of first appearance; GetRandomGroup picks from these.
    /// </summary>
    private string[] _groupNames;

    public TMX(string tmxJson)
    {
        loadLevelsFromJson(tmxJson);
    }

    public int Width
    {
        get { return _width; }
    }

    public int Height
    {
        get { return _height; }
    }

    /// <summary>
    /// Gets a layer with the given name, or null if one doesn't exist.
    /// </summary>
    /// <param name="layerName"></param>
    /// <returns>the layer</returns>
    public int[,] GetLayer(string layerName)
    {
        // A missing layer logs a warning and returns null instead of throwing.
        if (!_layersByName.ContainsKey(layerName))
        {
            Log.Warning("Layer doesn't exist: {0}", layerName);
            return null;
        }

        return _layersByName[layerName];
    }

    public string[] GetLayerGroup(string name)
    {
        if (!_groups.ContainsKey(name))
        {
            return null;
        }

        return _groups[name];
    }

    /// <summary>
    /// For layer "room_a", this looks up "room_a_meta".
    /// </summary>
    public int[,] GetMetadataForLayer(string layerName)
    {
        return GetLayer(layerName + "_meta");
    }

    public int[,] GetRandomLayer(string groupName)
    {
        return GetRandomLayerFromGroup(groupName);
    }

    /// <summary>
    /// Throws when the map has no groups, because Random.Range(0, 0) gives 0 and indexes an empty
    /// array.
    /// </summary>
    public string GetRandomGroup()
    {
        return _groupNames[UnityEngine.Random.Range(0, _groupNames.Length)];
    }

    /// <summary>
    /// Returns null when the group does not exist, and callers rely on this to detect missing floor
    /// groups.
    /// </summary>
    public int[,] GetRandomLayerFromGroup(string groupName)
    {
        string[] layerGroup = GetLayerGroup(groupName);
        if  (layerGroup == null)
        {
            return null;
        }
        return GetLayer(layerGroup[UnityEngine.Random.Range(0, layerGroup.Length)]);
    }

    public string GetRandomLayerNameFromGroup(string groupName)
    {
        string[] layerGroup = GetLayerGroup(groupName);
        // The group must exist. An unknown name makes GetLayerGroup return null, and indexing that
        // null throws.
        return layerGroup[UnityEngine.Random.Range(0, layerGroup.Length)]; 
    }

    public void loadLevelsFromJson(string tmxJson)
    {
        _groups = new Dictionary<string, string[]>();
        _layersByName = new Dictionary<string, int[,]>();

        JsonData tmx = JsonMapper.ToObject(tmxJson);
        JsonData layers = tmx["layers"];
        int numLayers = layers.Count;

        // Every layer is assumed to span the full map width and height.
        _width = (int)tmx["width"];
        _height = (int)tmx["height"];

        _layers = new int[numLayers][,];

        char[] separator = new char[] { '_' };

        List<string> tmpGroupNames = new List<string>();
        Dictionary<string, List<string>> tmpGroups = new Dictionary<string,List<string>>();

        for (int l = 0; l < layers.Count; l++)
        {
            JsonData layer = layers[l];

            string layerName = (string)layer["name"];

            // Layers whose names start with an underscore are neither stored nor grouped.
            if (layerName[0] == '_')
            {
                // skip layers that open with an underscore
                continue;
            }

            int[,] tiles = new int[_width, _height];
            JsonData data = layer["data"];

            // tiles are 1 indexed
            for (int t = 0; t < _width * _height; t++)
            {
                int x = t % _width;
                int y = t / _width;
                // Data runs row by row from the top, and rows are flipped so that y = 0 is the
                // bottom. With width 4 and height 3, t = 0 lands at (0, 2) and t = 5 at (1, 1).
                tiles[x, _height - (y + 1)] = (int)data[t];
            }

            _layers[l] = tiles;
            // Layer names must be unique, because Add throws on a duplicate.
            _layersByName.Add(layerName, tiles);

            string[] tokens = layerName.Split(separator);
            // For example, "room_a" joins group "room", "floor-room_b" joins "floor-room", and
            // "room_a_meta" is kept only by name.
            if (tokens.Length > 0 && tokens[tokens.Length - 1] != "meta")
            {
                string groupName = tokens[0];
                if (!tmpGroupNames.Contains(groupName))
                {
                    tmpGroupNames.Add(groupName);
                    tmpGroups.Add(groupName, new List<string>());
                }

                tmpGroups[groupName].Add(layerName);
            }
        }

        // move temp groups into final structure
        _groupNames = tmpGroupNames.ToArray();
        // Converts the working lists to arrays, keeping the order of first appearance.
        for (int g = 0; g < _groupNames.Length; g++)
        {
            string groupName = _groupNames[g];
            _groups.Add(groupName, tmpGroups[groupName].ToArray());
        }
    }
}   
