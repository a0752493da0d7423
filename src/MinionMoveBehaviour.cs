/*
 * Movement hook for minions; it does nothing unless a subclass overrides MoveToTargetPosition.
 */
using UnityEngine;

public class MinionMoveBehaviour : MonoBehaviour
{
	public virtual void MoveToTargetPosition (Vector3 targetPosition)
	{
	}
}
