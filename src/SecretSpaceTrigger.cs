/*
 * Tracks how many hero or shadow actors are inside this area and fades the secret path's cover
 * while at least one of them is in.
 */
using UnityEngine;

public class SecretSpaceTrigger : MonoBehaviour {

    public SecretPath _SecretPath;
    int counter = 0;
    public void OnTriggerEnter2D(UnityEngine.Collider2D another)
    {
        Actor actor = another.GetComponent<Actor>();
        if (null != actor)
        {
            if (actor.Type == ActorType.HERO || actor.Type == ActorType.SHADOW) 
            {
                counter++;
                // Because overlaps are counted, the cover turns opaque again only when the last of
                // several overlapping actors leaves.
                if (counter > 0) _SecretPath.OnHeroEnter(true);
            }
        }
    }

    public void OnTriggerExit2D(UnityEngine.Collider2D another)
    {
        Actor actor = another.GetComponent<Actor>();
        if (null != actor)
        {
            if (actor.Type == ActorType.HERO || actor.Type == ActorType.SHADOW)
            {
                counter--;
                if (counter <= 0) _SecretPath.OnHeroEnter(false);
            }
        }
    }
}
