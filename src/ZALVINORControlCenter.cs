/*
 * The game's event and command hub. Commands are registered as factories by name; executing one
 * builds it from a ZALVINOREvent carrying the body, runs it and then fires its closure event, if
 * any. Events go to every observer registered for that name, over a copy of the list, so observers
 * may register or unregister while handling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZALVINORControlCenter
{
    private static ZALVINORControlCenter _instance;

    public static ZALVINORControlCenter Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ZALVINORControlCenter();
            }
            return _instance;
        }
    }

    private Dictionary<string, Func<IGIIEvent, IGIICommand>> _commands = new Dictionary<string, Func<IGIIEvent, IGIICommand>>();

    private Dictionary<string, List<IGIIEventObserver>> _observers = new Dictionary<string, List<IGIIEventObserver>>();

    public void RegisterCommand(string commandName, Func<IGIIEvent, IGIICommand> factory)
    {
        _commands[commandName] = factory;
    }

    public void ExecuteCommand(string commandName, object body = null)
    {
        Func<IGIIEvent, IGIICommand> factory;
        if (!_commands.TryGetValue(commandName, out factory))
        {
            Debug.LogWarningFormat("!! Command [{0}] is not registered !!", commandName);
            return;
        }

        IGIICommand command = factory(new ZALVINOREvent(commandName, body));
        command.Execute();
        if (!string.IsNullOrEmpty(command.Closure))
        {
            FireEvent(command.Closure, body);
        }
    }

    public void FireEvent(string eventName, object body = null)
    {
        List<IGIIEventObserver> observers;
        if (!_observers.TryGetValue(eventName, out observers))
        {
            return;
        }

        var evt = new ZALVINOREvent(eventName, body);
        foreach (var observer in observers.ToArray())
        {
            observer.OnEvent(evt);
        }
    }

    public void RegisterEventObserverEx(IGIIEventObserverEx observer)
    {
        foreach (var eventName in observer.InterestedEvents)
        {
            List<IGIIEventObserver> observers;
            if (!_observers.TryGetValue(eventName, out observers))
            {
                observers = _observers[eventName] = new List<IGIIEventObserver>();
            }
            if (!observers.Contains(observer))
            {
                observers.Add(observer);
            }
        }
    }

    public void UnregisterEventObserverEx(IGIIEventObserverEx observer)
    {
        foreach (var eventName in observer.InterestedEvents)
        {
            List<IGIIEventObserver> observers;
            if (_observers.TryGetValue(eventName, out observers))
            {
                observers.Remove(observer);
            }
        }
    }
}
