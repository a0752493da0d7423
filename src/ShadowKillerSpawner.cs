/*
 * Spawns from the base Spawner once the pickup count has grown enough since the last spawn. Each
 * GAMECOUNTER_PICKUP_COUNT_CHANGE is checked against the pickup step, a _Rate roll and a minimum
 * shadow count. A passing check schedules randomSpawn after a delay.
 */
using System;

using UnityEngine;

using Random = UnityEngine.Random;

public class ShadowKillerSpawner : Spawner
{
    public int _SpawnOnPickupCount = 7;
    public int _SpawnOnMinShadowCount = 3;
    public float _SpawnDelay = 2.0f;

    /// <summary>
    /// Holds the pickup count at the last check that passed; it starts at 0.
    /// </summary>
    private int _counter;

    protected override void addEventsToList()
    {
        base.addEventsToList();

        addInterestedEvent(ZALVINOREventNames.GAMECOUNTER_PICKUP_COUNT_CHANGE);
    }

    public override bool OnEvent(IGIIEvent evt)
    {
        bool eat = true;
        switch (evt.Name)
        {
            case ZALVINOREventNames.GAMECOUNTER_PICKUP_COUNT_CHANGE:
                onPickupCountChange((int)evt.Body);
                break;
            default:
                eat = base.OnEvent(evt);
                break;
        }
        return eat;
    }

    private void onPickupCountChange(int count)
    {
        int diff = count - _counter;

        // The comparison is strictly greater: with the default of 7 and _counter at 10, count must
        // reach 18.
        if (count > 0 && diff > _SpawnOnPickupCount && 
            Random.Range(0f, 1f) < _Rate && GameCounter.CurrentGame.ShadowCount >= _SpawnOnMinShadowCount)
        {
            _counter = count;
            // Int Random.Range gives 0, 1 or 2, so the default delay is 2 to 4 s. _counter moves
            // now, before the delayed spawn runs.
            spawnShadowKiller(_SpawnDelay + Random.Range(0, 3));
        }
        else
        {
            Debug.LogFormat("Not Ready: Pickup: {0}, Shadow: {1}", 
                count, GameCounter.CurrentGame.ShadowCount);
        }
    }

    private void spawnShadowKiller(float delay)
    {
        this.StartCoroutineDelay(randomSpawn, delay);
    }
}
