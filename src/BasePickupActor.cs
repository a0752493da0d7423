/*
 * Base for collectible actors. Any collision or interaction with an actor of type HERO goes
 * through onInteractWithHero, which flags the pickup as taken, runs killedByHero and then calls
 * Dead. killedByHero records the pick on the current game and plays the pickup sound. When
 * shouldSpawn agrees, it also calls spawnActorOnPickup, which does nothing here so that subclasses
 * can fill it. In the dead state the body animator plays the dead animation, and the object is
 * destroyed later from the dead-done animation callback; without an animator it is destroyed at
 * once.
 */
using GA.Framework;
using UnityEngine;

public class BasePickupActor : Actor {

    public const string EVENT_BORN = "Event.BasePickup.Born";
    public const string EVENT_DEAD = "Event.BasePickup.Dead";

    public SoundEnum _PickupSound;

    [SerializeField]
    int _score = 1;

    [SerializeField]
    protected Collider2D _collider;

    public Animator _bodyAnimator;

    /// <summary>
    /// Pick interval read by shouldSpawn; it is used as a modulus, so a value of zero throws when
    /// shouldSpawn runs.
    /// </summary>
    public int _SpawnPerPicks = 1;
    public bool _SpawnActorOnPickup;
    public ActorType _ActorToSpawn;

    protected bool _isKilledByHero = false;

    #region implemented abstract members of Actor

    public override string DeadEvent {
        get {
            return BasePickupActor.EVENT_DEAD;
        }
    }

    public override string BornEvent {
        get {
            return BasePickupActor.EVENT_BORN;
        }
    }

    public int Score {
        get {
            return _score;
        }
    }

    public bool IsKilledByHero {
        get {
            return _isKilledByHero;
        }
    }
    #endregion

    public override void OnEnterBornState()
    {
        base.OnEnterBornState();
        // The serialized collider is optional; when unset it is looked up on the same object and
        // cached for the later alive-state enable.
        if (_collider == null)
        {
            _collider = GetComponent<Collider2D>();

        }

        if (_collider != null)
        {
            _collider.enabled = true;
        }
    }

    public override void OnEnterAliveState()
    {
        base.OnEnterAliveState();

        if (_collider != null)
        {
            _collider.enabled = true;
        }
    }

    #region implemented abstract members of Actor

    public override void CollideWithAnotherActor(Actor anotherActor, Collision2D collision)
    {
        this.InteractWithAnotherActor(anotherActor);
    }

    public override void InteractWithAnotherActor(Actor anotherActor)
    {
        switch (anotherActor.Type)
        {
        case ActorType.HERO:
            this.onInteractWithHero(anotherActor as HeroActor);
            break;

        default:
            break;
        }
    }

    protected virtual void onInteractWithHero(HeroActor hero)
    {
        // Set before killedByHero and Dead so that overrides and the dead-state handlers can tell
        // a hero pickup from any other death.
        _isKilledByHero = true;
        this.killedByHero(hero);
        Dead();
    }



    protected virtual void playPickSound()
    {
        if (_PickupSound != SoundEnum.NONE)
        {
            AudioController.Instance.PlaySound(_PickupSound);
        }
    }

    protected virtual void killedByHero(HeroActor hero)
    {
        GameCounter.CurrentGame.PickPickup(this);
        this.playPickSound();
        if (shouldSpawn())
        {
            this.spawnActorOnPickup(hero);
        }
    }

    protected virtual bool shouldSpawn()
    {
        // Worked cases: with _SpawnPerPicks 5 this returns true at counts 2, 7 and 12; with 1 at
        // every positive count; with 2 at every even count. It never returns true while
        // _SpawnActorOnPickup is off or the count is zero.
        int picked = GameCounter.CurrentGame.PickupPicked;
        if (_SpawnPerPicks > 2)
        {
            return _SpawnActorOnPickup && picked > 0 && (picked % _SpawnPerPicks) == 2;
        }
        else
        {
            return _SpawnActorOnPickup && picked > 0 && (picked % _SpawnPerPicks) == 0;
        }
    }

    protected virtual void spawnActorOnPickup(HeroActor hero)
    {
    }

    #endregion

    public override void OnEnterDeadState()
    {
        base.OnEnterDeadState();

        // With an animator the object survives until onEnterAnimationDeadDoneState destroys it.
        if (_bodyAnimator != null)
        {
            _bodyAnimator.Play(ANIMATION_STATE_DEAD);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    protected override void onEnterAnimationAliveState()
    {
        base.OnEnterAliveState();
        this.GoAlive();
    }

    protected override void onEnterAnimationDeadDoneState()
    {
        base.onEnterAnimationDeadDoneState();
        Destroy(this.gameObject);
    }
}
