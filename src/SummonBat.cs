/*
 * Places bats in a vertical column centred on the target's height. All of them launch from the
 * cast point toward x 10, or toward x -10 when the target is left of the caster.
 */
using UnityEngine;

public class SummonBat : SummonSkillBehaviour
{
	public override void PreparePositions(float count, Actor target, Vector3 castPosition)
	{
        base.PreparePositions(count, target, castPosition);
        _step = Random.Range(0.9f, 1.1f);
        // Centring example: with three bats and a step of 1, the base y is the target's y minus 1,
        // giving rows at -1, 0 and +1 relative to the target.
        _basePosition = new Vector3(castPosition.x, target.transform.position.y - _step * (count - 1) / 2, 0f);
	}

	public override Vector3 GetAlertPosition(int idx)
	{
		return _castPosition;
	}

	public override Vector3 GetStartPosition(int idx)
	{
		return _castPosition;
	}

	public override Vector3 GetTargetPosition(int idx)
	{
		Vector3 position = _basePosition;
		position.y += _step * idx;
        position.x = 10f;

        if (_target.transform.position.x < _castPosition.x)
        {
            position.x *= -1f;
        }

		return position;
	}

}
