/*
 * Registers its scene instance in a static field on Awake and holds no other logic.
 */
using UnityEngine;

public class PCGShipDecorator : MonoBehaviour
{
    #region Fields

    static PCGShipDecorator _instance;

    #endregion

    #region Unity Methods

    void Awake()
    {
        _instance = this;
    }

    #endregion
}
