// The event and command framework and the engine rules the game rests on.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks how the control center runs commands and delivers events, and two engine rules the game
/// relies on: a destroyed object equals null only once the frame ends, and Instantiate copies
/// serialized fields while pointing references inside the copied hierarchy at the copy.
/// </summary>
public class FrameworkTests : GameTest
{
    class Observer : IGIIEventObserverEx
    {
        public readonly List<string> Seen = new List<string>();
        public System.Action OnSeen;
        public IList<string> InterestedEvents => new[] { "Event.Test" };
        /// <summary>
        /// Records the event first, then runs OnSeen, so a handler can act in the middle of
        /// dispatch.
        /// </summary>
        public bool OnEvent(IGIIEvent e) { Seen.Add(e.Name + ":" + e.Body); OnSeen?.Invoke(); return true; }
    }

    [Fact]
    public void ExecutedCommandRunsThenFiresItsClosure()
    {
        var order = new List<string>();
        var observer = new Observer();
        observer.OnSeen = () => order.Add("closure");
        ZALVINORControlCenter.Instance.RegisterEventObserverEx(observer);
        // The factory builds a macro on each execution; its sub-commands run in the order added,
        // then the Closure event fires with the command's body.
        ZALVINORControlCenter.Instance.RegisterCommand("Command.Test", e =>
        {
            var macro = new ZALVINORMacroCommand(e.Name) { Closure = "Event.Test" };
            macro.AddSubCommand("first", () => order.Add("first:" + e.Body));
            macro.AddSubCommand(new ZALVINORSimpleCommand("second", () => order.Add("second")));
            return macro;
        });

        ZALVINORControlCenter.Instance.ExecuteCommand("Command.Test", 5);
        ZALVINORControlCenter.Instance.UnregisterEventObserverEx(observer);

        Assert.Equal(new[] { "first:5", "second", "closure" }, order);
        Assert.Equal(new[] { "Event.Test:5" }, observer.Seen);
    }

    [Fact]
    public void EveryObserverGetsTheEventWhileOneUnregistersItself()
    {
        var first = new Observer();
        var second = new Observer();
        // first unregisters from inside its own handler; second must still get event 1, and first
        // must get nothing after it.
        first.OnSeen = () => ZALVINORControlCenter.Instance.UnregisterEventObserverEx(first);
        ZALVINORControlCenter.Instance.RegisterEventObserverEx(first);
        ZALVINORControlCenter.Instance.RegisterEventObserverEx(second);

        ZALVINORControlCenter.Instance.FireEvent("Event.Test", 1);
        ZALVINORControlCenter.Instance.FireEvent("Event.Test", 2);
        ZALVINORControlCenter.Instance.UnregisterEventObserverEx(second);

        Assert.Equal(new[] { "Event.Test:1" }, first.Seen);
        Assert.Equal(new[] { "Event.Test:1", "Event.Test:2" }, second.Seen);
    }

    [Fact]
    public void DestroyedObjectsCompareEqualToNull()
    {
        var go = new GameObject("Thing");
        var counter = go.AddComponent<GameCounter>();
        Object.Destroy(go);
        // Destroy takes effect at the end of the frame, so go still compares non-null until
        // Engine.Frame runs.
        Assert.True(go != null);
        Engine.Frame();
        Assert.True(go == null);
        Assert.True(counter == null);
        Assert.False(counter);
        // The singleton's Instance no longer returns the destroyed component.
        Assert.Null(SingletonMonoBehaviour<GameCounter>.Instance);
    }

    [Fact]
    public void InstantiateCopiesOnlySerializedFieldsAndRemapsInnerReferences()
    {
        var prefab = GameObject.CreateAsset("Hero");
        var child = new GameObject("Curse");
        child.transform.SetParent(prefab.transform);
        var hero = prefab.AddComponent<HeroActor>();
        hero._CursePosition = child.transform;
        hero.Set("_life", 2);
        var move = prefab.AddComponent<MoveBehaviour>();
        move._JumpForceScale = 4;
        move.SpeedScale = 3;

        var copy = Object.Instantiate(hero);

        Assert.Equal("Hero(Clone)", copy.name);
        Assert.Equal(2, copy.Life);
        // _CursePosition pointed at the prefab's child, so the copy must point at its own child.
        Assert.Equal(copy.transform.GetChild(0), copy._CursePosition);
        var copiedMove = copy.GetComponent<MoveBehaviour>();
        Assert.Equal(4, copiedMove._JumpForceScale);
        // SpeedScale is not copied and comes back at 1, while _JumpForceScale keeps 4.
        Assert.Equal(1, copiedMove.SpeedScale);
    }
}
