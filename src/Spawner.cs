/*
 * Places actors at spawn points. A spawn first picks a position: the one-off start-up index, or a
 * random point that skips the last one used. It then picks a special type while the special quota
 * and _SpecialRate allow it, otherwise a normal type, and asks ActorFactory for the actor.
 * Subclasses decide when to spawn and extend the event list through addEventsToList. The
 * InterestedEvents getter builds that list once, on first read.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Advertisements;

using Random = UnityEngine.Random;

public class Spawner : MonoBehaviour, IGIIEventObserver, IGIIEventObserverEx
{
    [Range(0f, 1f)]
    [Header("出现的概率")]
    public float _Rate = 1f;
    /// <summary>
    /// Used for the first spawn only, then reset to -1; -1 means a random position.
    /// </summary>
    public int _StartUpPositionIndex = -1;
    [SerializeField]
    private Transform[] _spawnPositions;
    public ActorType[] _SpawnTypes;
    public bool _SpawnOnStart;
    public float _RespawnDelay;

    public float _SpecialRate = 0.1f;
    public int _MaxSpecialCount = 1;
    [Header("特殊物品")]
    public ActorType[] _SpecialTypes;

    /// <summary>
    /// Counts special spawns over this spawner's whole life; nothing here resets it.
    /// </summary>
    private int _specialCounter;
    [SerializeField]
    protected int _currentSpawnIndex = -1;

    private IList<string> _interestedEvents;

    private void OnEnable()
    {
        ZALVINORControlCenter.Instance.RegisterEventObserverEx(this);
    }

    private void OnDisable()
    {
        ZALVINORControlCenter.Instance.UnregisterEventObserverEx(this);
    }

    private void Start()
    {
        // With no positions set in the inspector, each direct child becomes a spawn point, in
        // child order.
        if (_spawnPositions == null || _spawnPositions.Length <= 0)
        {
            _spawnPositions = new Transform[transform.childCount];
            for (int i = 0; i < transform.childCount; i++)
            {
                _spawnPositions[i] = transform.GetChild(i);
            }
        }

        onStart();
    }

    protected virtual void onStart()
    {
        if (_SpawnOnStart)
        {
            // A zero delay runs the first spawn through the coroutine helper instead of inside
            // Start.
            this.StartCoroutineDelay(() =>
            {
                randomSpawn();
            }, 0f);
        }
    }
    
    protected virtual bool shouldSpawnSpecial()
    {
        // All three conditions must hold; with _MaxSpecialCount at 1, at most one special ever
        // spawns.
        return _specialCounter < _MaxSpecialCount &&
                    Random.Range(0f, 1f) < _SpecialRate &&
                    _SpecialTypes != null && _SpecialTypes.Length > 0;
    }

    protected void randomSpawn(int previousPosition)
    {
        var idx = _StartUpPositionIndex;
        _StartUpPositionIndex = -1;

        if (idx < 0)
        {
            // Drawing from one fewer slot and shifting indices at or past the previous one skips
            // that point. With 4 positions and previous 2, Range(0, 3) gives 0, 1 or 2, which map
            // to 0, 1 or 3.
            idx = Random.Range(0, _spawnPositions.Length - (previousPosition < 0 ? 0 : 1));
            if (previousPosition >= 0 && idx >= previousPosition)
            {
                idx += 1;
            }
        }
        
        bool special = this.shouldSpawnSpecial();
        int typeIndex = 0;
        ActorType type = ActorType.UNKNOWN;
        if (special)
        {
            typeIndex = UnityEngine.Random.Range(0, _SpecialTypes.Length);
            type = _SpecialTypes[typeIndex];
        }
        else
        {
            typeIndex = UnityEngine.Random.Range(0, _SpawnTypes.Length);
            type = _SpawnTypes[typeIndex];
        }

        spawn(idx, type, special);
    }

    protected virtual void randomSpawn()
    {
        if (_spawnPositions.Length > 1)
        {
            // With a single position, the skip would leave no valid index, so -1 lets that point
            // repeat.
            randomSpawn(_currentSpawnIndex);
        }
        else
        {
            randomSpawn(-1);
        }
    }

    protected virtual void spawn(int positionIndex, ActorType spawnType, bool special)
    {
        Transform pos = _spawnPositions[positionIndex];
        if (special)
        {
            // Counted even when the factory returns no actor.
            _specialCounter++;
        }

        var spawnedActor = ActorFactory.Instance.CreateActor(spawnType);

        if (spawnedActor)
        {
            // The actor becomes a sibling of the marker with the marker's local position, so it
            // sits where the marker is.
            spawnedActor.transform.parent = pos.parent;
            spawnedActor.transform.localPosition = pos.localPosition;
            spawnedActor.gameObject.SetActive(true);

            onSpawned(spawnedActor);
        }

        // Recorded whether or not an actor was created, so the next random spawn avoids this
        // point.
        _currentSpawnIndex = positionIndex;
    }

    protected virtual void onSpawned(Actor spawnedActor)
    {

    }

    protected virtual void onSpawnedObjectDead()
    {
    }

    protected void initEventList() 
    {
        if (_interestedEvents == null)
        {
            _interestedEvents = new List<string>();
            addEventsToList();
        }
    }

    protected virtual void addEventsToList()
    {

    }

    protected void addInterestedEvent(string eventName)
    {
        // Works only while initEventList is building the list, since _interestedEvents is null
        // before then.
        _interestedEvents.Add(eventName);
    }

    public virtual bool OnEvent(IGIIEvent evt)
    {
        return true;
    }

    public virtual System.Collections.Generic.IList<string> InterestedEvents
    {
        get
        {
            // The list is built on first read from the subclass's addEventsToList chain.
            if (_interestedEvents == null)
            {
                initEventList();
            }

            return _interestedEvents;
        }
    }
}
