/*
 * Pickup that jumps across to its mirrored horizontal position and dies when the jump ends. If the
 * hero catches it first, it stops the jump, registers itself as a shadow killer and removes the
 * game's last shadow. It does this instead of the base pick handling, so there is no PickPickup
 * call and no spawn check.
 */
using DG.Tweening;
using UnityEngine;

public class ShadowKillerPickup : BasePickupActor
{
    public const string EVENT_BORN = "Event.ShadowKiller.Born";
    public const string EVENT_DEAD = "Event.ShadowKiller.Dead";
    Sequence _moveAction;

    protected override void killedByHero(HeroActor hero)
    {
        this.playPickSound();
        if (_moveAction != null)
        {
            // Killing the tween keeps its OnComplete from calling Dead a second time after the
            // pickup has already died.
            _moveAction.Kill();
        }
        if (_isKilledByHero)
        {
            GameCounter.CurrentGame.AddShadowKiller(this);
            GameCounter.CurrentGame.RemoveLastShadow();
        }
    }


    #region implemented abstract members of BasePickupActor
    public override void OnEnterDeadState()
    {
        base.OnEnterDeadState();

        if (_bodyAnimator != null)
        {
            _bodyAnimator.Play(ANIMATION_STATE_DEAD);
            if (_isKilledByHero)
            {
                transform.DOMoveY(transform.position.y + 1f, 0.3f);
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    #endregion

    #region implemented abstract members of Actor
    public override string DeadEvent
    {
        get
        {
            return ShadowKillerPickup.EVENT_DEAD;
        }
    }

    public override string BornEvent
    {
        get
        {
            return ShadowKillerPickup.EVENT_BORN;
        }
    }

    public override void Born()
    {
        base.Born();
        var position = transform.position;
        position.x *= -1;
        // Four hops of height 0.5 spread over 13.5 seconds, e.g. from x 3 to x -3; an actor
        // starting at x 0 hops in place.
        _moveAction = transform.DOJump(position, 0.5f, 4, 13.5f);
        _moveAction.OnComplete(Dead);
        // The sprite is flipped when the jump heads to the negative side.
        if (position.x < 0)
        {
            flip(true);
        }
    }

    public override void OnEnterBornState()
    {
        base.OnEnterBornState();
        AudioController.Instance.PlaySound(SoundEnum.GAMEPLAY_PICKUP_SHADOW_KILLER_BORN_13);
    }
    #endregion


}
