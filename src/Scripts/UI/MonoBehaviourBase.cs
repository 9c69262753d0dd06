/*
 * An empty abstract MonoBehaviour subclass that scripts can derive from. It adds no members.
 */
using UnityEngine;

public abstract class MonoBehaviourBase : MonoBehaviour
{
}
