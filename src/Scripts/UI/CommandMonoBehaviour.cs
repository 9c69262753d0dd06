/*
 * Takes one subscriber ID per component in the constructor and uses it for all its GameEvent
 * calls; Unsubscribe clears only the first callback stored under that ID.
 */
using System;
using UnityEngine;

public abstract class CommandMonoBehaviour : MonoBehaviourBase
{
    readonly int _subscriberId;


    protected CommandMonoBehaviour()
    {
        _subscriberId = GameEventHelper.GetValidSubscriberID();
    }

    public void Subscribe<TEventArgs>(GameEvent<TEventArgs> gameEvent, Action<TEventArgs> action) where TEventArgs : GameEventArgs
    {
        gameEvent.Subscribe(_subscriberId, action);
    }

    public void Unsubscribe<TEventArgs>(GameEvent<TEventArgs> gameEvent) where TEventArgs : GameEventArgs
    {
        gameEvent.UnSubscribe(_subscriberId);
    }
}
