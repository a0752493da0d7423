/*
 * Position strategy for summons: PreparePositions stores the target and cast point and resets step
 * and base, and by default every alert, start and target position is the cast point. Subclasses
 * override these to shape the layout.
 */
using UnityEngine;

// 处理精灵的位置与动作
public class SummonSkillBehaviour : MonoBehaviour
{
    protected float _step;
    protected Vector3 _basePosition;

    protected Actor _target;
    protected Vector3 _castPosition;

	public virtual void PreparePositions(float count, Actor target, Vector3 castPosition)
	{
        _target = target;
        _castPosition = castPosition;
        _step = 0;
		_basePosition = castPosition;
	}

	public virtual Vector3 GetAlertPosition(int idx)
	{
		return _castPosition;
	}

	public virtual Vector3 GetStartPosition(int idx)
	{
		return _castPosition;
	}

	public virtual Vector3 GetTargetPosition(int idx)
	{
		return _castPosition;
	}

}
