/*
 * Uses the timer as a countdown of _TimeToLive seconds. On expiry, an Actor on the object is told
 * to die and this component is disabled; without an Actor, the whole object is destroyed.
 */
using UnityEngine;

/// <summary>
/// Description: 指定存活时间后对角色进行销毁。
/// </summary>
public class TimeToLiveBehaviour : TimerBehaviour
{
    public float _TimeToLive = 10;


    // Use this for initialization
    public override void Start()
    {
        this._TimerEvent = onTimer;
        // These settings are written before base.Start so the coroutine waits the full lifetime
        // before its first callback.
        this._Interval = this._TimeToLive;
        this._CallOnStart = false;
        base.Start();
    }

    private void onTimer( TimerBehaviour timer )
    {
        onTimeout();
    }
    private void onTimeout()
    {
        var actor = GetComponent<Actor>();
        if(actor != null)
        {
            actor.Dead();
            this.enabled = false;
        }else
        {
            Object.Destroy( gameObject );
        }
    }
}
