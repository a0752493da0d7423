/*
 * Lays lasers out in the same centred vertical column as bats, each starting at x 0 on its row;
 * alert and target positions fall back to the cast position.
 */
using UnityEngine;

public class SummonLaser : SummonSkillBehaviour
{
	private Vector3 getPosition(int idx)
	{
		Vector3 position = _basePosition;
		position.y += _step * idx;
		position.x = 0f;
		return position;
	}

	public override void PreparePositions(float count, Actor target, Vector3 castPosition)
	{
        base.PreparePositions(count, target, castPosition);

		_step = Random.Range(0.9f, 1.1f);
		// With a count of 4 and a step of 1, the first row sits 1.5 below the target's y and the
		// rest follow one step apart.
		_basePosition = new Vector3(castPosition.x, target.transform.position.y - _step * (count - 1) / 2, 0f);
	}

	public override Vector3 GetAlertPosition(int idx)
	{
		return base.GetAlertPosition(idx);
	}

	public override Vector3 GetStartPosition(int idx)
	{
		return getPosition(idx);
	}

	public override Vector3 GetTargetPosition(int idx)
	{
		return base.GetTargetPosition(idx);
	}
}
