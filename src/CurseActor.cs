/*
 * While alive, sets its TargetHero's SpeedScale to CurseValue: this starts on the first entry into
 * the alive state and resets to 1 when it dies; without a TargetHero nothing changes.
 */
using UnityEngine;

/// <summary>
/// 诅咒类怪物
/// </summary>
public class CurseActor : MinionActor
{
	public float CurseValue{ get; set; }

	public HeroActor TargetHero{ get; set; }


	protected override void onEnterAliveStateFirstTime ()
	{
		base.onEnterAliveStateFirstTime ();

		beginCurse ();
	}

	public override void Dead ()
	{
		endCurse ();

		base.Dead ();
	}


	private void beginCurse ()
	{
		if (TargetHero != null)
		{
			TargetHero.SpeedScale = CurseValue;
		}
	}

	private void endCurse ()
	{
		if (TargetHero != null)
		{
			TargetHero.SpeedScale = 1;
		}
	}
}
