/*
 * Spawns one object at a time from a polling loop. Every 3 s of scaled time, it spawns if nothing
 * it spawned is live, no fly mob is alive, enough pickups and time have passed since the last
 * reference point, and a _Rate roll passes. A spawn, a fly mob being born or dying, and a treasure
 * being picked each reset the time and pickup reference. The treasure event also clears the live
 * flag. Special types are used only while the current game can still retry by ads.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Random = UnityEngine.Random;

public class TimedSpawner : Spawner
{
    /// <summary>
    /// Set by every spawn and cleared only by a treasure pickup event.
    /// </summary>
    private bool _spawnedObjectLive;
    private bool _flymobLive;
    private float _previousSpawnTime;

    private int _previousPickupsOnSpawn;
    public int _SpawnOnPickupCount = 7;
    public int _SpawnOnMinShadowCount = 3;
    public float _SpawnDelay = 2.0f;

    protected override void onStart()
    {
        base.onStart();

        // The base onStart has just scheduled a spawn, and the spawn override sets this time
        // again.
        if (_SpawnOnStart)
        {
            _previousSpawnTime = Time.time;
        }

        StartCoroutine(trySpawn());
    }

    protected override void addEventsToList()
    {
        base.addEventsToList();

        addInterestedEvent(ZALVINOREventNames.MOB_FLYMOB_BORN);
        addInterestedEvent(ZALVINOREventNames.MOB_FLYMOB_DEAD);
        addInterestedEvent(ZALVINOREventNames.PICKUP_TREASURE_DEAD);
        addInterestedEvent(ZALVINOREventNames.PICKUP_BONUS_TREASURE_DEAD);
    }

    public override bool OnEvent(IGIIEvent evt)
    {
        bool eat = true;
        switch (evt.Name)
        {
            case ZALVINOREventNames.MOB_FLYMOB_BORN:
                onFlyMobEvent(true);
                break;

            case ZALVINOREventNames.MOB_FLYMOB_DEAD:
                onFlyMobEvent(false);
                break;

            case ZALVINOREventNames.PICKUP_TREASURE_DEAD:
            case ZALVINOREventNames.PICKUP_BONUS_TREASURE_DEAD:
                onTreasurePicked();
                break;
            default:
                eat = base.OnEvent(evt);
                break;
        }
        return eat;
    }

    private void onFlyMobEvent(bool born)
    {
        Debug.LogFormat("Boss: {0}", born ? "BORN" : "DEAD");
        if (born)
        {
            _flymobLive = true;
        }
        else
        {
            _flymobLive = false;
        }

        // Born or dead, both the timer and the pickup reference restart, so the next spawn waits a
        // full interval after either event.
        _previousSpawnTime = Time.time;
        _previousPickupsOnSpawn = GameCounter.CurrentGame.PickupPicked;
    }

    private void onTreasurePicked()
    {
        UnityEngine.Debug.Log("Treasure Picked");

        _spawnedObjectLive = false;

        _previousSpawnTime = Time.time;
        _previousPickupsOnSpawn = GameCounter.CurrentGame.PickupPicked;
    }

    private bool shouldSpawn()
    {
        // Example with the defaults: from a reference of 10 pickups at 30 s, a spawn needs at
        // least 17 pickups and Time.time past 32 s before the _Rate roll.
        return !_spawnedObjectLive && !_flymobLive &&
                    GameCounter.CurrentGame.PickupPicked >= (_previousPickupsOnSpawn + _SpawnOnPickupCount) && 
                    Time.time > (_previousSpawnTime + _SpawnDelay) && 
                    Random.Range(0f, 1f) < _Rate;
    }

    protected override bool shouldSpawnSpecial()
    {
        bool shouldSpawnRetry = base.shouldSpawnSpecial();
        bool canRetryByAds = GameCounter.CurrentGame.CanRetryByAds;
        // Both must hold, so once ads can no longer pay for a retry, only normal types spawn.
        return shouldSpawnRetry && canRetryByAds;
    }

    protected override void spawn(int positionIndex, ActorType spawnType, bool special)
    {
        base.spawn(positionIndex, spawnType, special);

        // Marked live even when the factory returned no actor.
        _spawnedObjectLive = true;
        _previousSpawnTime = Time.time;
        _previousPickupsOnSpawn = GameCounter.CurrentGame.PickupPicked;
    }

    private IEnumerator trySpawn()
    {
        // WaitForSeconds runs on scaled time, so polling halts while timeScale is 0.
        while (true)
        {
            //Check every interval
            yield return new WaitForSeconds(3f);
            
            if (shouldSpawn())
            {
                // -1 lets any position be chosen, including the last one used.
                randomSpawn(-1);
            }
        }
    }
}
