/*
 * Broadcasts entering or leaving an animator state as a global event whose payload is _StateName,
 * rather than calling an actor. Unlike ActorAnimationState, it does not check stateInfo against
 * _StateName, so it reports for whatever state it is attached to.
 */
using UnityEngine;

public class HeroAnimationState : StateMachineBehaviour
{
    public const string HERO_ANIMATION_ENTER_EVENT = "Event.Hero.Animation.Enter";
    public const string HERO_ANIMATION_EXIT_EVENT = "Event.Hero.Animation.Exit";

    public string _StateName;
    public bool _FireEnterEvent = true;
    public bool _FireExitEvent;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_FireEnterEvent)
        {
            ZALVINORControlCenter.Instance.FireEvent(HERO_ANIMATION_ENTER_EVENT, _StateName);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_FireExitEvent)
        {
            ZALVINORControlCenter.Instance.FireEvent(HERO_ANIMATION_EXIT_EVENT, _StateName);
        }
    }
}
