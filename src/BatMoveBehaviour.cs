/*
 * Moves the object with a DOTween sequence: first vertically to the target's y over 2 seconds,
 * then horizontally to its x over 10 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class BatMoveBehaviour : MinionMoveBehaviour
{
	public override void MoveToTargetPosition (Vector3 targetPosition)
	{
		base.MoveToTargetPosition (targetPosition);

		Sequence sq = DOTween.Sequence ();
		sq.Append (transform.DOMoveY (targetPosition.y, 2f));
		sq.Append (transform.DOMoveX (targetPosition.x, 10f));
		sq.Play ();
	}
}
