/*
 * The event and command contracts of the game's framework: an event is a name with an optional
 * body; an observer handles events, and the Ex form also names the events it wants; a command runs
 * and may name a closure event that the control center fires after it.
 */
using System.Collections.Generic;

namespace GA.Framework { }

public interface IGIIEvent
{
    string Name { get; }
    object Body { get; }
}

public interface IGIIEventObserver
{
    bool OnEvent(IGIIEvent zalvinorEvent);
}

public interface IGIIEventObserverEx : IGIIEventObserver
{
    IList<string> InterestedEvents { get; }
}

public interface IGIICommand
{
    string Name { get; }
    string Closure { get; }
    void Execute();
}
