/*
 * Tweens the object to the target over one second, then plays its DropReady animation and lets
 * physics take over by making its Rigidbody2D non-kinematic.
 */
using UnityEngine;
using DG.Tweening;

public class ObstacleDropBehaviour : MinionMoveBehaviour
{
	public override void MoveToTargetPosition (Vector3 targetPosition)
	{
		Debug.Log ("ObstacleDropBehaviour: Drop");

		Tweener tw = transform.DOMove (targetPosition, 1f);
		tw.OnComplete (() =>
		{
			GetComponent <Animator>().Play ("DropReady");
			GetComponent <Rigidbody2D>().isKinematic = false;
		});
		tw.Play ();
	}
}
