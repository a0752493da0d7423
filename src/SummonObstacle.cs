/*
 * Drops obstacles from 9 to 11 units above landing points spread horizontally around the target.
 * PreparePositions must run before the getters, and idx must stay below the prepared count.
 */
using UnityEngine;

public class SummonObstacle : SummonSkillBehaviour
{
    private Vector3[] _positions;

    private Vector3 getPosition(int idx) {
        return _target.transform.position;
    }

	public override void PreparePositions(float count, Actor target, Vector3 castPosition)
	{
        base.PreparePositions(count, target, castPosition);

		_step = Random.Range(0.9f, 1.1f);
		_basePosition = new Vector3(target.transform.position.x - _step * (count - 1) / 2, target.transform.position.y, 0f);

        _positions = new Vector3[(int)count];
        for (int i = 0; i < count; ++i) {
            _positions[i] = _basePosition + new Vector3(_step * i, Random.Range(-1f,1f), 0f);
            // Points beyond ±2.5 in x are pulled in by 2.5 once. For example, target x 2, count 3
            // and step 1 give 1, 2 and 3, and the last becomes 0.5.
            if (_positions[i].x > 2.5f) {
                _positions[i].x -= 2.5f;
            } else if (_positions[i].x < -2.5f) {
                _positions[i].x += 2.5f;
            }

            // Raised one whole unit at a time until the point is at or above -1.8.
            while (_positions[i].y < -1.8f) {
                _positions[i].y += 1;
            }
        }
	}

    public override Vector3 GetAlertPosition(int idx)
    {
        return _positions[idx];
    }

    public override Vector3 GetStartPosition(int idx)
    {
        return _positions[idx] + Vector3.up * Random.Range(9f,11f);
    }

    public override Vector3 GetTargetPosition(int idx)
    {
        return _positions[idx];
    }
}
