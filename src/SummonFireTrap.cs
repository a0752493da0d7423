/*
 * Uses fixed inspector positions for the alert and start of every summon; the target position
 * stays the cast position.
 */
using UnityEngine;

public class SummonFireTrap : SummonSkillBehaviour
{
	public Vector3 _AlertPosition;
	public Vector3 _StartPosition;

	public override Vector3 GetAlertPosition(int idx)
	{
        return _AlertPosition;
	}

    public override Vector3 GetStartPosition(int idx)
    {
        return _StartPosition;
    }

}
