/*
 * Base skill object: Cast records the caster, target and position for subclasses and schedules the
 * object's own destruction after Interval times Times plus one second, e.g. 2.5 s for three casts
 * at 0.5 s.
 */
using UnityEngine;

public class Skill : MonoBehaviour {

    public int Times;
    public float Interval = 0f;

    public GameObject AlertPrefab;
    public float AlertDuration = 0f;

	protected Actor _castor;
	protected Actor _target;
	protected Vector3 _castPosition;

    public virtual void Cast(Actor castor, Actor target, Vector3 position)
	{
		_castor = castor;
        _target = target;
        _castPosition = position;

        Destroy(this.gameObject, Interval * Times + 1f);
    }

}
