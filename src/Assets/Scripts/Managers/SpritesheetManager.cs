/*
 * Maps spritesheet names to Spritesheet components and resolves sprites by environment. Awake
 * collects the sheets from the serialized array or, when that is empty, from the child objects,
 * and keys them by GameObject name, so a duplicate name makes Dictionary.Add throw. When
 * WorldStateManager's Depth is above zero, a "dungeon-" prefixed sprite is tried first. Changing
 * CurrentSpritesheet publishes SpritesheetWasJustReplaced only when the value actually changes.
 */
using System.Collections.Generic;
using UnityEngine;
using Vexe.Runtime.Extensions;

public class SpritesheetManager : CommandMonoBehaviour
{
    #region Fields

    public static SpritesheetManager Instance;

    [SerializeField]
    Spritesheet[] _spritesheets;

    Dictionary<string, Spritesheet> _spritesheetMappings;

    float timeElapsed = 0f;
    bool tickA = false;

    public int tileSize = 24; // For our specific sprites this is 24 pixels. Used to calculate the size of certain things.

    [SerializeField]
    string _currentSpritesheet = "default";

    public string CurrentSpritesheet
    {
        get { return _currentSpritesheet; }
        set
        {
            if (value == _currentSpritesheet) return;

            _currentSpritesheet = value;
            MetagameEvents.SpritesheetWasJustReplaced.Publish(GameEventArgs.Empty);
        }
    }

    #endregion

    public Sprite GetSprite(string name, string environment = null)
    {
        Sprite s = null;

        // The prefix check stops the recursive call from adding the prefix again, so recursion
        // goes only one level deep. If the dungeon variant is missing, its warnings are logged and
        // the plain name is tried next.
        if (WorldStateManager.Instance.Depth > 0 && !name.Contains("dungeon-"))
        {
            s = GetSprite("dungeon-" + name, environment);
            if (s != null) return s;
        }

        // A null environment falls back to the current spritesheet and logs a warning.
        if (environment == null)
        {
            Log.Warning("Null environment for sprite {0}", name);
            environment = CurrentSpritesheet;
        }

        Spritesheet outSS;

        // For an unknown environment outSS stays null, so the result is null and a second warning
        // follows.
        if (!_spritesheetMappings.TryGetValue(environment, out outSS))
            Log.Warning("Cannot find environment {0} (with sprite {1})", environment, name);

        s = outSS != null ? outSS.GetSprite(name) : null;

        if (s == null)
            Log.Warning("Cannot find sprite {0} in environment {1}", name, environment);

        return s;
    }

    #region Unity Methods

    void Awake()
    {
        Instance = this;

        if (_spritesheets.Length == 0)
        {
            _spritesheets = new Spritesheet[transform.childCount];
            for (int q = 0; q < _spritesheets.Length; q++)
                _spritesheets[q] = transform.GetChild(q).GetComponent<Spritesheet>();
        }

        _spritesheetMappings = new Dictionary<string, Spritesheet>();
        for (int q = 0; q < _spritesheets.Length; q++)
            _spritesheetMappings.Add(_spritesheets[q].name, _spritesheets[q]);
    }

    #endregion
}
