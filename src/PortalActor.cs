/*
 * Pickup that expires on its own: ten seconds after entering the alive state it dies, unless it
 * has left that state by then.
 */
using DG.Tweening;
using GA.Framework;
using UnityEngine;

public class PortalActor : BasePickupActor
{
    public const string EVENT_BORN = "Event.Portal.Born";
    public const string EVENT_DEAD = "Event.Portal.Dead";

    #region implemented abstract members of Actor

    public override string DeadEvent
    {
        get
        {
            return PortalActor.EVENT_DEAD;
        }
    }

    public override string BornEvent
    {
        get
        {
            return PortalActor.EVENT_BORN;
        }
    }

    #endregion

    public override void OnEnterAliveState()
    {
        base.OnEnterAliveState();

        this.StartCoroutineDelay(() => 
        {
            if (_currentState != null && this._currentState.IsState(BasePickupActor.STATE_ALIVE))
            {
				// Cleared so that the dead-state handlers treat this as an expiry rather than a
				// hero pickup.
				_isKilledByHero = false;
				Dead();
			}
		}, 10f, false);
    }
        
}
