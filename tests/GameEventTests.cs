/*
 * Checks the order in which GameEvent calls its subscribers, and how Subscribe and UnSubscribe act
 * around Publish. Each test makes its own event and takes ids from GameEventHelper, so no engine
 * or collection is needed.
 */
using System.Collections.Generic;
using Xunit;

public class GameEventTests
{
    [Fact]
    public void PublishCallsSubscribersInOrderAndUnsubscribeStopsThem()
    {
        var gameEvent = new GameEvent<GameEventArgs<int>>("test");
        var calls = new List<string>();
        // Subscribers run in the order they subscribed, and UnSubscribe by id stops only that one.
        int first = GameEventHelper.GetValidSubscriberID(), second = GameEventHelper.GetValidSubscriberID();
        gameEvent.Subscribe(first, a => calls.Add("first " + a.Value));
        gameEvent.Subscribe(second, a => calls.Add("second " + a.Value));
        gameEvent.Publish(new GameEventArgs<int>(1));
        gameEvent.UnSubscribe(first);
        gameEvent.Publish(new GameEventArgs<int>(2));
        Assert.Equal(new[] { "first 1", "second 1", "second 2" }, calls);
    }

    [Fact]
    public void SubscriptionMadeDuringPublishIsCalledFromTheNextPublish()
    {
        var gameEvent = new GameEvent<GameEventArgs<int>>("test");
        var calls = new List<string>();
        int outer = GameEventHelper.GetValidSubscriberID(), inner = GameEventHelper.GetValidSubscriberID();
        gameEvent.Subscribe(outer, a => {
            calls.Add("outer " + a.Value);
            // A handler added during a Publish does not run in that same Publish: inner first sees
            // the value 2.
            if (a.Value == 1) gameEvent.Subscribe(inner, b => calls.Add("inner " + b.Value));
        });
        gameEvent.Publish(new GameEventArgs<int>(1));
        gameEvent.Publish(new GameEventArgs<int>(2));
        Assert.Equal(new[] { "outer 1", "outer 2", "inner 2" }, calls);
    }
}
