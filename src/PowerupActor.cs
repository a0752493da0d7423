/*
 * Power-up pickup that adds two things to the usual pickup handling. It turns physics off five
 * seconds after becoming alive. A tenth of a second after the hero takes it, it also calls
 * hero.PowerUp with the configured transform id, which defaults to 10.
 */
using DG.Tweening;
using GA.Framework;
using UnityEngine;

public class PowerupActor : PickupActor
{

    public const string EVENT_BORN = "Event.Powerup.Born";
    public const string EVENT_DEAD = "Event.Powerup.Dead";

    [Header("变身效果")]
    [SerializeField]
    int _transformHeroId = 10;

    public int TransformToHero {
        get {
            return _transformHeroId;
        }
    }


    #region implemented abstract members of Actor

    public override string DeadEvent
    {
        get
        {
            return PowerupActor.EVENT_DEAD;
        }
    }

    public override string BornEvent
    {
        get
        {
            return PowerupActor.EVENT_BORN;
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
        }, 5f, false);
    }

    #endregion

    protected override void playDeadAction()
    {
        // SetUpdate(true) makes the rise ignore Time.timeScale, so it still plays if the game is
        // slowed or paused right after the pickup.
        transform.DOMoveY(transform.position.y + 0.6f, 0.3f).SetUpdate(true);
    }

    protected override void killedByHero(HeroActor hero)
    {
        base.killedByHero(hero);

        this.StartCoroutineDelay(() => {
            GetComponent<Rigidbody2D>().isKinematic = true;
            GetComponent<Collider2D>().isTrigger = true;
            // Runs inside the delayed callback, so the power-up reaches the hero a tenth of a
            // second after the pick, not immediately.
            hero.PowerUp(TransformToHero);
        }, 0.1f, false);

    }
        
}
