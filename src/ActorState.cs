/*
 * Holds one logical state of an Actor as a set of delegates that the owning actor binds to its own
 * methods. Enter and Exit run their delegates unconditionally. Ticks and contacts are passed on
 * only while IsReady is true, which the owner sets in its enter handler.
 */
using System;
using UnityEngine;

public class ActorState
{
    protected Actor _actor;
    protected string _stateName = "Default";

    public ActorState(Actor owner, string name)
    {
        _actor = owner;
        _stateName = name;
    }

    public Actor Owner
    {
        set
        {
            _actor = value;
        }

        get
        {
            return _actor;
        }
    }

    /// <summary>
    /// Set by the owner once the state may run, and cleared by the owner's exitCurrentState just
    /// before Exit.
    /// </summary>
    public bool IsReady
    {
        get;set;
    }

    public bool IsState(string stateName)
    {
        return _stateName == stateName;
    }

    public string StateName
    {
        get
        {
            return _stateName;
        }
        set
        {
            _stateName = value;
        }
    }

    public virtual Action<Actor, Collision2D> OnCollideWithAnotherActor
    {
        set;
        get;
    }

    /// <summary>
    /// The contact is dropped silently when the state is not ready or no handler is bound.
    /// </summary>
    public virtual void CollideWithAnotherActor(Actor anotherActor, Collision2D collision)
    {
        if (IsReady)
        {
            if (null != OnCollideWithAnotherActor)
            {
                OnCollideWithAnotherActor(anotherActor, collision);
            }
        }
    }

    public virtual Action<Actor> OnInteractWithAnotherActor
    {
        set;
        get;
    }

    public virtual void InteractWithAnotherActor(Actor anotherActor)
    {
        if (IsReady)
        {
            if (null != OnInteractWithAnotherActor)
            {
                OnInteractWithAnotherActor(anotherActor);
            }
        }
    }

    public virtual Action OnEnter
    {
        set;get;
    }

    public void Enter()
    {
        if (null != OnEnter)
        {
            OnEnter();
        }
    }

    public virtual Action<float> UpdateState
    {
        set;get;
    }

    public virtual void FixedUpdate(float deltaTime)
    {
        if (IsReady)
        {
            if (null != UpdateState)
            {
                UpdateState(deltaTime);
            }
        }
    }

    /// <summary>
    /// Runs the same delegate as FixedUpdate; the Actor calls only FixedUpdate, so calling this as
    /// well would tick the state twice.
    /// </summary>
    public virtual void Update(float deltaTime)
    {
        if (IsReady)
        {
            if (null != UpdateState)
            {
                UpdateState(deltaTime);
            }
        }
    }

    public virtual Action OnExit
    {
        set;get;
    }

    public void Exit()
    {
        if (null != OnExit)
        {
            OnExit();
        }
    }
}
