/*
 * Trigger that wraps the hero horizontally. When an object tagged Actor that has a HeroActor
 * enters, its X is mirrored to the other side and nudged 0.1 toward the centre.
 */
using UnityEngine;

/// <summary>
/// Description: Object that will trigger Actor when hitting. 
/// </summary>
public class BoundaryZone : MonoBehaviour
{
    public virtual void OnTriggerEnter2D( Collider2D another )
    {
        if(another.tag == Actor.TAG)
        {
            var hero = another.GetComponent<HeroActor>();
            //Behavior for Hero
            if(hero != null)
            {
                onActorEnter( another.transform );
            }
        }
    }

    private void onActorEnter( Transform actor )
    {
        Vector3 pos = actor.position;
        pos.x *= -1;
        // E.g. a hero entering at x=5.2 is mirrored to -5.2, and since that is negative it moves
        // to -5.2+0.1 = -5.1.
        pos.x -= 0.1f * (pos.x > 0 ? 1 : -1);
        actor.position = pos;
    }
}
