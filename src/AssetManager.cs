/*
 * Exposes inspector-assigned enemy and inanimate sprite arrays through a static instance set in
 * Awake.
 */
using UnityEngine;
using LitJson;


public class AssetManager : MonoBehaviour {
    public static AssetManager Instance;
    public Sprite[] EnemySprites;
    public Sprite[] InanimateSprites;

    void Awake() {
        Instance = this;
    }
}
