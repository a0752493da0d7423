/*
 * Base class for enemies. It subscribes to the event center while enabled and adds states that
 * follow the hero's death, revival and transformation. Hero events arriving in OnEvent move the
 * mob from alive into a hero-dead or hero-transform state and later back to alive; each transition
 * is checked against the current state, so events that arrive out of order are ignored. The first
 * entry into the alive state calls onEnterAliveStateFirstTime once, and every alive update calls
 * move. Death plays the dead animation, and the object is destroyed when that animation reaches
 * its done state, or at once if there is no animator.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 怪物物体类
/// </summary>
public class MobActor : Actor, IGIIEventObserver, IGIIEventObserverEx
{
	public const string STATE_HERO_DEAD = "ON_HERO_DEAD";
	public const string STATE_HERO_REVIVE = "ON_HERO_REVIVE";
	public const string STATE_HERO_TRANSFORM = "ON_HERO_TRANSFORM";
	public const string STATE_PREPARE_TO_DEAD = "PREPARE_TO_DEAD";

	[SerializeField]
	private float _delayMove = 1;

	public float DelayMove
	{
		get{ return _delayMove; }
	}


	/// <summary>
	/// Hero the mob tracks; set by StartFollowHero and used by subclasses to move and face.
	/// </summary>
	protected HeroActor _targetHero;

	public Animator _bodyAnimator;

	/// <summary>
	/// Set both by Dead and on entering the prepare-to-dead state; subclasses read it.
	/// </summary>
	protected bool _isDead;

	public bool IsLive
	{
		// True only in STATE_ALIVE; the hero-dead, hero-revive, hero-transform and dying states
		// all count as not alive.
		get { return _currentState != null && _currentState.StateName == STATE_ALIVE; }
	}

	public virtual void StartFollowHero (HeroActor hero, float delay)
	{
		_targetHero = hero;
	}


	/// <summary>
	/// Registers on every enable and unregisters on disable, so a disabled mob receives no hero
	/// events.
	/// </summary>
	void OnEnable ()
	{
		ZALVINORControlCenter.Instance.RegisterEventObserverEx (this);
	}

	void OnDisable ()
	{
		ZALVINORControlCenter.Instance.UnregisterEventObserverEx (this);
	}

	protected Actor spawnBonusAtPosition (ActorType pickupType, Vector3 position, float angle = 0, float forceScale = 1, bool randomAngle = true)
	{
		var bonus = ActorFactory.Instance.CreateActor (pickupType);
		bonus.transform.position = position;
		bonus.gameObject.SetActive (true);

		// Starts from straight up and rotates around z by the angle; with randomAngle the given
		// angle is ignored and a value from -60 to 60 degrees is used instead.
		Vector3 angleDir = Vector3.up;
		var facingAngle = angle;
		if (randomAngle)
		{
			facingAngle = 60 * UnityEngine.Random.Range (-1f, 1f);
		}
		
		angleDir = Quaternion.Euler (new Vector3 (0, 0, facingAngle)) * angleDir * forceScale;

		// The unit direction is scaled by forceScale and then by 0.1, so forceScale 2 gives a
		// force of magnitude 0.2; the created pickup must carry a Rigidbody2D.
		bonus.GetComponent <Rigidbody2D > ().AddRelativeForce (angleDir * 0.1f);

		return bonus;
	}

	public override void Dead ()
	{
		// The flag is set before base.Dead, so it is already true during whatever base.Dead
		// starts.
		_isDead = true;
		base.Dead ();
	}

	#region state handlers

	public override void UpdateBornState (float deltaTime)
	{
	}

	protected virtual void onEnterAliveStateFirstTime ()
	{
	}

	/// <summary>
	/// Counts entries into the alive state, so onEnterAliveStateFirstTime runs only on the first
	/// entry and not on later re-entries.
	/// </summary>
	int _aliveCounter;

	public override void OnEnterAliveState ()
	{
		base.OnEnterAliveState ();
		_aliveCounter ++;
		if (_aliveCounter == 1)
		{
			onEnterAliveStateFirstTime ();
		}
	}

	public override void UpdateAliveState (float deltaTime)
	{
		base.UpdateAliveState (deltaTime);

		// Runs after the base update on every alive frame; subclasses put their movement in move.
		move (deltaTime);
	}

	public override void OnEnterDeadState ()
	{
		base.OnEnterDeadState ();
		// Without an animator the dead animation cannot play, so the object is destroyed
		// immediately instead of waiting for the dead-done state.
		if (_bodyAnimator != null)
		{
			_bodyAnimator.Play (ANIMATION_STATE_DEAD);
		} else
		{
			Destroy (gameObject);
		}
	}

	protected virtual ActorState createPrepareToDeadState ()
	{
		// Each create*State method builds a fresh ActorState wired to the matching virtual enter
		// and exit handlers, which subclasses override.
		ActorState state = createActorState (STATE_PREPARE_TO_DEAD);
		
		state.OnEnter = new Action (OnEnterPrepareToDeadState);
		state.OnExit = new Action (OnExitPrepareToDeadState);
		
		return state;
	}
	
	public virtual void OnEnterPrepareToDeadState ()
	{
		// Marks the mob dead while it is still in its preparation state, before the real dead
		// state.
		_isDead = true;
	}
	
	public virtual void OnExitPrepareToDeadState ()
	{
	}

	protected virtual ActorState createHeroDeadState ()
	{
		ActorState state = createActorState (STATE_HERO_DEAD);
		
		state.OnEnter = new Action (OnEnterHeroDeadState);
		
		return state;
	}
	
	public virtual void OnEnterHeroDeadState ()
	{
	}

	protected virtual ActorState createHeroReviveState ()
	{
		ActorState state = createActorState (STATE_HERO_REVIVE);
		
		state.OnEnter = new Action (OnEnterHeroReviveState);
		state.OnExit = new Action (OnExitHeroReviveState);
		
		return state;
	}
	
	public virtual void OnEnterHeroReviveState ()
	{
	}
	
	public virtual void OnExitHeroReviveState ()
	{
	}

	protected virtual ActorState createHeroTransformState ()
	{
		ActorState state = createActorState (STATE_HERO_TRANSFORM);
		
		state.OnEnter = new Action (OnEnterHeroTransformState);
		state.OnExit = new Action (OnExitHeroTransformState);
		
		return state;
	}
	
	public virtual void OnEnterHeroTransformState ()
	{
	}
	
	public virtual void OnExitHeroTransformState ()
	{
	}
	
	#endregion

	protected virtual void move (float deltaTime)
	{
	}

	protected void onHeroDead (HeroActor hero)
	{
		// Only an alive mob reacts; a mob in any other state ignores the hero's death.
		if (_currentState != null &&
			_currentState.IsState (STATE_ALIVE))
		{
			switchState (createHeroDeadState ());
		}
	}

	protected void onHeroRevive (HeroActor hero)
	{
		// Revive is accepted only from the hero-dead state and revive-done only from the revive
		// state, so the mob returns to alive only if dead, revive and done arrive in that order.
		if (_currentState != null &&
			_currentState.IsState (STATE_HERO_DEAD))
		{
			switchState (createHeroReviveState ());
		}
	}

	protected void onHeroReviveDone (HeroActor hero)
	{
		if (_currentState != null &&
			_currentState.IsState (STATE_HERO_REVIVE))
		{
			GoAlive ();
		}
	}

	protected void onHeroReviveReady (HeroActor hero)
	{
	}

	protected void onHeroTransformBegin (HeroActor hero)
	{
		// A transform starts only from alive, and transform-done returns to alive only from the
		// transform state.
		if (_currentState != null &&
			_currentState.IsState (STATE_ALIVE))
		{
			switchState (createHeroTransformState ());
		}
	}
	
	protected void onHeroTransformDone (HeroActor hero)
	{
		if (_currentState != null &&
			_currentState.IsState (STATE_HERO_TRANSFORM))
		{
			GoAlive ();
		}
	}
	
	protected void onHeroTransformReady (HeroActor hero)
	{
	}

	protected override void onEnterAnimationAliveState ()
	{
		base.onEnterAnimationAliveState ();
		// Reaching the alive animation state is what moves the mob into the alive state.
		GoAlive ();
	}
	
	protected override void onEnterAnimationDeadDoneState ()
	{
		base.onEnterAnimationDeadDoneState ();
		Destroy (gameObject);
	}

	#region IGIIEventObserverEx implementation

	public virtual bool OnEvent (IGIIEvent zalvinorEvent)
	{
		// Every handled event's Body is cast to HeroActor; names not listed fall through. The
		// method returns true for every event.
		switch (zalvinorEvent.Name)
		{
			case HeroActor.EVENT_DEAD:
				onHeroDead ((HeroActor)zalvinorEvent.Body);
				break;
				
			case HeroActor.EVENT_REVIVE:
				onHeroRevive ((HeroActor)zalvinorEvent.Body);
				break;
				
			case HeroActor.EVENT_REVIVE_DONE:
				onHeroReviveDone ((HeroActor)zalvinorEvent.Body);
				break;
				
			case HeroActor.EVENT_REVIVE_READY:
				onHeroReviveReady ((HeroActor)zalvinorEvent.Body);
				break;
				
			case HeroActor.EVENT_TRANSFORM:
				onHeroTransformBegin ((HeroActor)zalvinorEvent.Body);
				break;
				
			case HeroActor.EVENT_TRANSFORM_DONE:
				onHeroTransformDone ((HeroActor)zalvinorEvent.Body);
				break;
				
			case HeroActor.EVENT_TRANSFORM_READY:
				onHeroTransformReady ((HeroActor)zalvinorEvent.Body);
				break;
		}

		return true;
	}

	public virtual IList<string> InterestedEvents
	{
		get
		{
			// Builds a new array on each call; subclasses extend it by copying it into a list.
			return new[]{ HeroActor.EVENT_DEAD, HeroActor.EVENT_REVIVE, HeroActor.EVENT_REVIVE_DONE, HeroActor.EVENT_REVIVE_READY,
				HeroActor.EVENT_TRANSFORM, HeroActor.EVENT_TRANSFORM_DONE, HeroActor.EVENT_TRANSFORM_READY
			};
		}
	}

	#endregion
}
