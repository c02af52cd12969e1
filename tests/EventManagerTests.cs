/*
 * Exercises the listener registry in one pass: two listeners on one event, a dispatch with none
 * registered, removal of one, clearing, and an add followed by a remove. It then checks the exact
 * order of what was heard and that a cleared event has no entry left.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EventManagerTests
{
    [Fact]
    public void ListenersAreAddedDispatchedRemovedAndCleared()
    {
        Engine.Reset();
        var events = new GameObject("Events").AddComponent<EventManager>();
        var heard = new List<object>();
        _EventValue first = o => heard.Add(o), second = o => heard.Add("second " + o);
        events.AddListener(EventEnum.UserLost, first);
        events.AddListener(EventEnum.UserLost, second);
        events.DispatchListener(EventEnum.UserLost, true);
        events.DispatchListener(EventEnum.Wing);
        events.RemoveListener(EventEnum.UserLost, first);
        events.DispatchListener(EventEnum.UserLost, false);
        events.ClearListener(EventEnum.UserLost);
        events.DispatchListener(EventEnum.UserLost, true);
        events.AddListener(EventEnum.Wing, first);
        events.RemoveListener(EventEnum.Wing, first);
        events.DispatchListener(EventEnum.Wing, true);

        // Only the first dispatch reaches both listeners, in the order added; true prints as
        // "True" inside the second's text.
        Assert.Equal(new object[] { true, "second True", "second False" }, heard);
        Assert.Null(events.GetEvent(EventEnum.UserLost));
    }
}
