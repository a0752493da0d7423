/*
 * Standard pickup whose spawn-on-pick hook drops a shadow actor onto the hero and registers it
 * with the current game, and which floats upward when taken. The rise runs only on the animated
 * death path, because without a body animator the base dead state has already destroyed the
 * object.
 */
using DG.Tweening;
using GA.Framework;

public class PickupActor : BasePickupActor {

    public const string EVENT_BORN = "Event.Pickup.Born";
    public const string EVENT_DEAD = "Event.Pickup.Dead";


    #region implemented abstract members of Actor

    public override string DeadEvent {
        get {
            return PickupActor.EVENT_DEAD;
        }
    }

    public override string BornEvent {
        get {
            return PickupActor.EVENT_BORN;
        }
    }

    #endregion

    #region implemented abstract members of BasePickupActor
    protected override void spawnActorOnPickup(HeroActor hero)
    {
        // If the factory does not return a ShadowActor, the cast yields null and no placement or
        // registration happens.
        var shadow = ActorFactory.Instance.CreateActor(ActorType.SHADOW) as ShadowActor;
        if (shadow != null)
        {
            shadow.transform.position = hero.transform.position;
            shadow.transform.localScale = hero.transform.localScale;

            GameCounter.CurrentGame.AddShadow(shadow);
        }
    }

    public override void OnEnterDeadState()
    {
        base.OnEnterDeadState();

        if (_bodyAnimator != null && this._isKilledByHero)
        {
            this.playDeadAction();
        }
    }

    protected virtual void playDeadAction()
    {
        transform.DOMoveY(transform.position.y + 0.6f, 0.3f);
    }

    #endregion
}
