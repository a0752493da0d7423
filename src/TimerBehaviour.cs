using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fires _TimerEvent every _Interval seconds from a coroutine started in Start, and optionally once
/// right away. It waits in real or scaled time. LiveTime adds up the intervals that have passed.
/// Subclasses set the fields first and then call base.Start.
/// </summary>
public class TimerBehaviour : MonoBehaviour
{
    /// <summary>
    /// Wait in real time instead of scaled game time.
    /// </summary>
    public bool _UseRealtime;


    /// <summary>
    /// Callback before Waiting in the first Time.
    /// </summary>
    public bool _CallOnStart;

    public Action<TimerBehaviour> _TimerEvent;

    public float _Interval = 1;

    private float _liveTime;
    public float LiveTime { get { return _liveTime; } set { _liveTime = value; } }



    // Use this for initialization
    public virtual void Start()
    {
        if(_CallOnStart)
        {
            fireTimerEvent();
        }
        StartCoroutine( timer() );
    }

    protected virtual IEnumerator timer()
    {
        while(true)
        {
            if(_UseRealtime)
            {
                // WaitForSecondsRealtime ignores Time.timeScale, so the timer keeps running while
                // the game is paused by a time scale of zero.
                yield return new WaitForSecondsRealtime( _Interval );
            }
            else
            {
                yield return new WaitForSeconds( _Interval );
            }
            // LiveTime counts intervals rather than measured time, adding the current _Interval
            // after each wait.
            LiveTime += _Interval;
            fireTimerEvent();

        }
    }

    protected void fireTimerEvent()
    {
        // A null callback is allowed; the loop keeps running and just skips the call.
        if(_TimerEvent != null)
        {
            _TimerEvent( this );
        }
    }

}
