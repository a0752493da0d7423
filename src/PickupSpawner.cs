/*
 * Respawns after a fixed delay when a pickup dies. PICKUP_DEAD is added to the event list that the
 * base Spawner builds. Its handler schedules randomSpawn _RespawnDelay seconds later.
 */
using System;

using UnityEngine;

using Random = UnityEngine.Random;

public class PickupSpawner : Spawner
{
    protected override void addEventsToList()
    {
        base.addEventsToList();

        addInterestedEvent(ZALVINOREventNames.PICKUP_DEAD);
    }

    public override bool OnEvent(IGIIEvent evt)
    {
        bool eat = true;
        switch (evt.Name)
        {
            case ZALVINOREventNames.PICKUP_DEAD:
                onPickupDead(evt.Body as PickupActor);
                break;
            default:
                eat = base.OnEvent(evt);
                break;
        }
        return eat;
    }

    protected virtual void onPickupDead(PickupActor pickup)
    {
        // A delay of zero or less turns respawning off, so the spawner stays empty after its
        // pickup dies.
        if (_RespawnDelay > 0)
        {
            Debug.LogFormat("Respawn in : {0:F1}s", _RespawnDelay);
            this.StartCoroutineDelay(() =>
            {
                randomSpawn();
            }, _RespawnDelay);
        }
    }
}
