/*
 * Exposes a single actor prefab reference through a static instance set in Awake.
 */
using UnityEngine;
using Vexe.Runtime.Extensions;
using Vexe.Runtime.Types;

public class PrefabManager : CommandMonoBehaviour
{
    #region Fields

    public static PrefabManager Instance;

    public Transform actorPrefab;

    #endregion

    #region Unity Methods

    void Awake()
    {
        Instance = this;
    }

    #endregion
}
