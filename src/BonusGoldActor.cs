/*
 * Bonus coin that behaves as an ordinary pickup but stops interacting physically after a delay.
 * Five seconds after becoming alive, or a tenth of a second after the hero takes it, its body
 * turns kinematic and its collider becomes a trigger. From then on forces and gravity no longer
 * move it and it stops blocking other bodies, while overlaps still register.
 */
using DG.Tweening;
using GA.Framework;
using UnityEngine;

public class BonusGoldActor : PickupActor
{
    public const string EVENT_BORN = "Event.BonusGold.Born";
    public const string EVENT_DEAD = "Event.BonusGold.Dead";

    #region implemented abstract members of Actor

    public override string DeadEvent
    {
        get
        {
            return BonusGoldActor.EVENT_DEAD;
        }
    }

    public override string BornEvent
    {
        get
        {
            return BonusGoldActor.EVENT_BORN;
        }
    }

    public override void OnEnterBornState()
    {
        base.OnEnterBornState();
    }

    public override void OnEnterAliveState()
    {
        base.OnEnterAliveState();

        this.StartCoroutineDelay(() => {
            GetComponent<Rigidbody2D>().isKinematic = true;
            GetComponent<Collider2D>().isTrigger = true;
        },5f,false);
    }

    #endregion

    protected override void killedByHero(HeroActor hero)
    {
        base.killedByHero(hero);

        this.StartCoroutineDelay(() => {
            GetComponent<Rigidbody2D>().isKinematic = true;
            GetComponent<Collider2D>().isTrigger = true;
        }, 0.1f, false);

    }
        
}
