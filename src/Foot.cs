/*
 * Tracks which trigger colliders tagged "Platform" the foot currently overlaps; OnGround is true
 * while at least one is held.
 */
using System.Collections.Generic;
using UnityEngine;

public class Foot : MonoBehaviour
{
    /// <summary>
    /// A set, so entering the same collider again is counted only once.
    /// </summary>
    private HashSet<Collider2D> _contactedPlatformColliders = new HashSet<Collider2D>();

    public bool OnGround
    {
        get
        {
            return _contactedPlatformColliders.Count > 0;
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D another)
    {
        if (another.tag == "Platform")
        {
            _contactedPlatformColliders.Add(another);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D another)
    {
        if (another.tag == "Platform")
        {
            _contactedPlatformColliders.Remove(another);
            // Colliders destroyed or deactivated while overlapping may never send an exit
            // callback, so they are pruned here to keep OnGround from staying true.
            _contactedPlatformColliders.RemoveWhere( obj =>
                null == obj
                || !obj.isActiveAndEnabled
                || false == obj.gameObject.activeInHierarchy
            );
        }
    }
}
