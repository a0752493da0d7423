/*
 * When the target is a hero, instantiates the curse effect, hands its CurseActor the configured
 * value and the hero, and passes the curse to the hero; other targets get only the base
 * bookkeeping.
 */
using UnityEngine;

public class SpeedCurseSkill : Skill
{
    public GameObject CurseEffect;
    public float EffectValue;

    public override void Cast(Actor castor, Actor target, Vector3 position)
    {
        base.Cast(castor, target, position);

        var hero = target as HeroActor;
        if (hero != null)
        {
            var effect = Instantiate(this.CurseEffect).GetComponent<CurseActor>();
            if (effect != null)
            {
                effect.CurseValue = this.EffectValue;
                effect.TargetHero = hero;
                hero.OnSpeedCurse(effect);
            }
        }
    }
}
