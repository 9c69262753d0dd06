using System;
using UnityEngine.Assertions;

/// <summary>
/// Helper class to lineup subscriber IDs with their callback functions.
/// This is used by the GameEvent class exclusively.
/// </summary>
/// <typeparam name="TEventArgs"></typeparam>
public class GameEventCallback<TEventArgs> where TEventArgs : GameEventArgs
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="subscriberId">The unique subscriber ID returned by GameEventHelper.GetValidSubscriberID()</param>
    /// <param name="callback">The exact gameevent method that should be called when the event is Published</param>
    public GameEventCallback(int subscriberId, Action<TEventArgs> callback)
    {
        // The callback must not be null. Publish invokes it directly, and a null delegate would
        // throw there.
        SubscriberId = subscriberId;
        Callback = callback;
    }

    /// <summary>
    /// ID of the subscriber, returned to the subscriber by GameEventHelper.GetValidSubscriberID
    /// </summary>
    public int SubscriberId { get; private set; }

    /// <summary>
    /// Callback function to be called when the event publishes.
    /// </summary>
    public Action<TEventArgs> Callback { get; private set; }
}
