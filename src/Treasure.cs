/*
 * Treasure chest that, when the hero takes it, records the pick and plays its sound. It then
 * always spawns the configured actor type as a mob and sets it following the hero, bypassing the
 * base shouldSpawn rule.
 */
using DG.Tweening;
using GA.Framework;
using UnityEngine;

public class Treasure : BasePickupActor
{

    public const string EVENT_BORN = "Event.Treasure.Born";
    public const string EVENT_DEAD = "Event.Treasure.Dead";

    public Transform _SpawnPosition;

    #region implemented abstract members of Actor

    public override string DeadEvent
    {
        get
        {
            return Treasure.EVENT_DEAD;
        }
    }

    public override string BornEvent
    {
        get
        {
            return Treasure.EVENT_BORN;
        }
    }


    #endregion

    public override void OnEnterBornState()
    {
        base.OnEnterBornState();

        AudioController.Instance.PlaySound(SoundEnum.GAMEPLAY_TREASURE_BORN_16);
    }

    protected override void killedByHero(HeroActor hero)
    {
        GameCounter.CurrentGame.PickPickup(this);
        this.playPickSound();
        // Only a MobActor result is placed and started; for any other type this block is skipped.
        var monster = ActorFactory.Instance.CreateActor(this._ActorToSpawn) as MobActor;
        if (monster != null)
        {
            // The mob appears at the spawn point when one is set, otherwise at the chest's own
            // position.
            if (_SpawnPosition != null)
            {
                monster.transform.position = _SpawnPosition.position;
            }
            else
            {
                
                monster.transform.position = this.transform.position;
            }
            monster.StartFollowHero(hero,monster.DelayMove);
        }
    }
}
