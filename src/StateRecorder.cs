/*
 * While recording is on, it captures the hero's state and the physics-step time once per
 * FixedUpdate into a first-in-first-out queue. PopRecord hands the records back oldest first. When
 * no hero is assigned, it uses a HeroActor on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Description: records the change of actor's state, used by force tutrial replay.
/// </summary>
public class StateRecorder : MonoBehaviour
{
    [SerializeField]
    private HeroActor _hero;

    public HeroActor TargetHero { get { return _hero; } set { _hero = value; } }


    private bool _startRecording = false;

    private Queue<HeroStateRecord> _records = new Queue<HeroStateRecord>();

    // Use this for initialization
    void Start()
    {
        if(_hero == null)
        {
            _hero = GetComponent<HeroActor>();
        }
    }

    void FixedUpdate()
    {
        if(_startRecording)
        {
            recordState();
        }
    }

    private void recordState()
    {
        HeroStateRecord heroStateRecord = new HeroStateRecord();
        // Time.fixedTime is the time of the current physics step, so records are spaced by the
        // fixed timestep.
        heroStateRecord.Time = Time.fixedTime;
        heroStateRecord.State = _hero.CurrentState;
        // The queue grows by one each physics step while recording and shrinks only through
        // PopRecord.
        _records.Enqueue( heroStateRecord );
    }

    public void StartRecord( bool v = true )
    {
        // Passing false pauses capture without clearing records already queued.
        _startRecording = v;
    }

    public HeroStateRecord PopRecord()
    {
        // Returns null once the queue is empty, so callers must check for it.
        HeroStateRecord record = null;
        if(_records.Count > 0)
        {
            record = _records.Dequeue();
        }
        return record;
    }
}

/// <summary>
/// 记录某一时刻的时间与状态。
/// </summary>
public class HeroStateRecord
{
    public float Time;
    public HeroState State;
}
