/*
 * The prefabs and placeholder assets that the scenes share: hero animator controllers, actor
 * prefabs by type and mob groups.
 */
using UnityEngine;

public static class Prefabs
{
    public const string HERO_SPRITE = "Hero_01";
    public const string HERO_SHADOW_SPRITE = "Hero_影子_01";

    /// <summary>The hero body's states, with the animation callbacks HeroActor waits for.</summary>
    public static RuntimeAnimatorController HeroAnimator(int heroId)
    {
        return new RuntimeAnimatorController("Hero" + heroId)
            .State(Actor.ANIMATION_STATE_BORN, 0.5f, "Run", null, AnimationState(Actor.ANIMATION_STATE_BORN, true, true))
            .State("Run", 1f)
            .State(Actor.ANIMATION_STATE_DEAD, 1f, Actor.ANIMATION_STATE_DEAD_DONE, "Dead")
            .State(Actor.ANIMATION_STATE_DEAD_DONE, 0.1f, null, null, AnimationState(Actor.ANIMATION_STATE_DEAD_DONE, false, true))
            .State(Actor.ANIMATION_STATE_REVIVE, 1f, "Run", "Revive", AnimationState(Actor.ANIMATION_STATE_REVIVE, true, true))
            .State(Actor.ANIMATION_STATE_TRANSFORM, 0.1f, "Run", "Transform", AnimationState(Actor.ANIMATION_STATE_TRANSFORM, true, true));
    }

    public static ActorAnimationState AnimationState(string stateName, bool fireExit, bool actorInParent)
    {
        var state = ScriptableObject.CreateInstance<ActorAnimationState>();
        state._StateName = stateName;
        state._FireExitEvent = fireExit;
        state._ActorInParent = actorInParent;
        return state;
    }

    public static ActorTypeGroup[] ActorTypeGroups()
    {
        return new ActorTypeGroup[0];
    }

    public static MobGroup[] MobGroups()
    {
        return new MobGroup[0];
    }
}
