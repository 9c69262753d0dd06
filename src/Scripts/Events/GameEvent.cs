using System;
using System.Collections.Generic;

/// <summary>
/// Event publish-subscriber helper. 
/// Usage:
/// 1) Create a generic GameEvent type with specified event arg to be passed in.
/// 2) Systems wanting to be notify the event gets it's own ID via GetValidSubscriberID.  This function simply returns an increment value.
/// 3) Sytems subscribe (internally identify the function callback) via the Subscribe function, passing in ID.
/// 4) Sytems unSubscribe via the Unsubscribe function, passing in their ID.
/// 5) Whoever owns the GameEvent instance publishes it via the Publish function.  This executes all callbacks associated with their IDs.
/// </summary>

public static class GameEventHelper
{
    /// <summary>
    /// Shared by every GameEvent, so IDs are unique across all events. The first ID is 1, and no ID
    /// is handed out twice while the counter stays within int range.
    /// </summary>
    static int _counter;

    public static int GetValidSubscriberID()
    {
        return ++_counter;
    }
}

/// <summary>
/// GameEvent class
/// </summary>
/// <typeparam name="TEventArgs"></typeparam>
public class GameEvent<TEventArgs> where TEventArgs : GameEventArgs
{
    readonly List<GameEventCallback<TEventArgs>> _callbacks;

    /// <summary>
    /// Counts the non-null slots in _callbacks. Publish stops once it has called this many, so
    /// trailing null slots are not walked.
    /// </summary>
    int numCallbacks = 0;

    bool silent = false;
    bool appendCallbacks = false;
    /// <summary>
    /// Greater than zero while Publish is running, including nested Publish calls made from inside
    /// a callback.
    /// </summary>
    int callbackDepth = 0;

    public string name;

    /// <summary>
    /// Constructor. 
    /// </summary>
    /// <param name="name">Name of the event, used for debugging purposes</param>
    /// <param name="persist">Marks the event as silent.</param>
    public GameEvent(string name, bool persist = false)
    {
        this.name = name;
        this.silent = persist;
        _callbacks = new List<GameEventCallback<TEventArgs>>();
    }

    /// <summary>
    /// Subscribe to the event. This is commonly called by systems wanting to subscribe a callback.
    /// </summary>
    /// <param name="subscriberId">The unique ID that was given to the system by the GameEventHelper.GetValidSubscriberID function.</param>
    /// <param name="callback">The callback function</param>
    public void Subscribe(int subscriberId, Action<TEventArgs> callback)
    {
        numCallbacks++;
        GameEventCallback<TEventArgs> newCallback = new GameEventCallback<TEventArgs>(subscriberId, callback);
        // While a Publish is running, a new callback is appended rather than put into a freed
        // slot. This keeps the slots the loop is walking from being rewritten mid-pass.
        if (callbackDepth == 0)
        {
            for (int i = 0; i < _callbacks.Count; ++i)
            {
                if (_callbacks[i] == null)
                {
                    _callbacks[i] = newCallback;
                    return;
                }
            }
        }

        _callbacks.Add(newCallback);
    }

    /// <summary>
    /// Publish to the event. This is the opposite side of Subscribe. A script executes Publish when it wants all subscribers to perform their callback functions.
    /// </summary>
    /// <param name="eventArgs">Arguments that are passed into the callback, declared above, of the GameEvent class.</param>
    public void Publish(TEventArgs eventArgs)
    {
        callbackDepth++;

        // i is the live count when the loop starts. A callback appended during this pass is only
        // reached if fewer than i earlier callbacks ran, for example after another was
        // unsubscribed in the same pass.
        for (int i = numCallbacks, j = 0; i > 0 && j < _callbacks.Count; ++j)
        {
            GameEventCallback<TEventArgs> cb = _callbacks[j];
            if (cb != null)
            {
                cb.Callback(eventArgs);
                i--;
            }
        }

        callbackDepth--;
    }

    /// <summary>
    /// UnSubscribe from this event. Do this when cleaning up memory.
    /// </summary>
    /// <param name="subscriberId">A unique ID given to the subscriber when they called GameEventHelper.GetValidSubscriberID. This is the exact same ID that they subscribed with.</param>
    public void UnSubscribe(int subscriberId)
    {
        for (int i = 0; i < _callbacks.Count; ++i)
        {
            if (_callbacks[i] != null && _callbacks[i].SubscriberId == subscriberId)
            {
                // The slot is nulled rather than removed, so indexes stay stable during a Publish
                // in progress. Only the first match is cleared, so an ID subscribed twice needs
                // two calls.
                _callbacks[i] = null;
                numCallbacks--;
                return;
            }
        }
    }
}
