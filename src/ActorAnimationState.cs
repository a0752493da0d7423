/*
 * Animator state behaviour that tells the owning Actor when one named animator state is entered or
 * left, and the actor maps that name to its hook methods.
 */
using UnityEngine;

public class ActorAnimationState : StateMachineBehaviour
{
    public string _StateName;
    public bool _FireEnterEvent = true;
    public bool _FireExitEvent;
    public Actor _owner;
    public bool _ActorInParent;

    /// <summary>
    /// Resolved on the first callback and then cached. With _ActorInParent set, the actor is looked
    /// up on the animator's parent; otherwise it is looked up on the animator's own object.
    /// </summary>
    private void bindOwner(Animator animator)
    {
        //Caching the owner if missing.
        if (null == _owner)
        {
            if (_ActorInParent)
            { 
                _owner = animator.transform.parent.GetComponent<Actor>();
            }
            else
            {
                _owner = animator.GetComponent<Actor>();
            }            
        }
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_FireEnterEvent)
        {
            bindOwner(animator);
            // The IsName check means the behaviour reports only when _StateName matches the state
            // it is attached to.
            if (null != _owner && stateInfo.IsName(_StateName))
            {
                _owner.OnEnterAnimationState(animator, _StateName);
            }
        }
    }

    /// <summary>
    /// Exit reporting is off by default. States whose exit drives logic, such as the hero's Born
    /// and Revive, need _FireExitEvent enabled.
    /// </summary>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_FireExitEvent)
        {
            bindOwner(animator);
            if (null != _owner && stateInfo.IsName(_StateName))
            {
                _owner.OnExitAnimationState(animator, _StateName);
            }
        }
    }
}
