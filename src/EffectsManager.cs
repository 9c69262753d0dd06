/*
 * Pools sprite effects and keeps them tinted to match the targeting overlay. CreateEffect takes
 * the most recently recycled effect when one exists, otherwise it instantiates a new one under
 * EffectsAnchor; either way the effect joins the live list. Recycle deactivates an effect and
 * moves it to the pool. When the overlay state changes, the tint switches and is applied to every
 * live effect, while pooled ones get it on reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectsManager : CommandMonoBehaviour {
    public static EffectsManager Instance;

    public Transform EffectsAnchor;

    public UnityEngine.Color CurrentOverlayColor { get { return _currentColor; } }
    public Transform EffectPrefab;

    List<Effect> _rottingPileOfEffectsCorpses = new List<Effect>(200);
    List<Effect> _liveEffects = new List<Effect>(200);

    public Effect CreateEffect(string sprite, int x, int y, int numFrames=1) {
        Effect ret;
        if (_rottingPileOfEffectsCorpses.Count == 0) {
            ret = create(sprite, x, y, numFrames);
        }
        else {
            // Taking from the tail makes reuse last-in, first-out and avoids shifting the list.
            var indexOfTail = _rottingPileOfEffectsCorpses.Count - 1;
            ret = _rottingPileOfEffectsCorpses[indexOfTail];
            ret.transform.localPosition = new Vector3(x, y, 0f);
            // Reused effects are reset and restarted at frame 0; freshly created ones keep the
            // prefab's frame.
            ret.Reset();
            ret.NumFrames = numFrames;
            ret.SpriteName = sprite;
            ret.AnimationFrame = 0;
            ret.gameObject.SetActive(true);
            ret.GetComponent<SpriteRenderer>().color = _currentColor;

            _rottingPileOfEffectsCorpses.RemoveAt(indexOfTail);
            _liveEffects.Add(ret);
        }
        return ret;
    }

    TileState _currentTileState;
    public UnityEngine.Color activeColor;
    public UnityEngine.Color illegalColor;
    public UnityEngine.Color invalidColor;
    public UnityEngine.Color highlightedColor;
    UnityEngine.Color _currentColor;
    void Awake() {
        Instance = this;
        // Until the first overlay event arrives, new effects use activeColor.
        _currentColor = activeColor;
        this.Subscribe<GameEventArgs<TileState>>(MetagameEvents.OverlayHasChanged, a => onOverlayHasChanged(a.Value));
    }

    Effect create(string sprite, int x, int y, int numFrames) {
        var newEffect = Instantiate(EffectPrefab).gameObject.GetComponent<Effect>();
        newEffect.transform.parent = EffectsAnchor;
        newEffect.transform.localPosition = new Vector3(x, y, 0f);
        newEffect.NumFrames = numFrames;
        newEffect.SpriteName = sprite;
        newEffect.GetComponent<SpriteRenderer>().color = _currentColor;
        _liveEffects.Add(newEffect);
        return newEffect;
    }

    void onOverlayHasChanged(TileState state) {
        _currentTileState = state;
        // A state not listed keeps the previous colour but still re-applies it to live effects.
        switch (_currentTileState) {
            case TileState.Active:
                _currentColor = activeColor;
                break;
            case TileState.Illegal:
                _currentColor = illegalColor;
                break;
            case TileState.Inactive:
                _currentColor = invalidColor;
                break;
            case TileState.Highlighted:
                _currentColor = highlightedColor;
                break;
        }
        for (int i = 0; i < _liveEffects.Count; i++) {
            _liveEffects[i].GetComponent<SpriteRenderer>().color = _currentColor;
        }
    }

    /// <summary>
    /// The effect stays in the scene, inactive, until CreateEffect hands it out again.
    /// </summary>
    public void Recycle(Effect effect) {
        effect.gameObject.SetActive(false);
        _liveEffects.Remove(effect);
        _rottingPileOfEffectsCorpses.Add(effect);
    }
}
