/*
 * A mob that, on its first entry into the alive state, passes its stored target position to an
 * optional MinionMoveBehaviour, and that by default dies when a FlyMob broadcasts its death event.
 * Call SetTargetPosition before that first alive state; otherwise the behaviour receives
 * Vector3.zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class MinionActor : MobActor
{
	[Header("移动方式")]
	[SerializeField]
	private MinionMoveBehaviour _moveBehaviour;

	public virtual float Speed{ get; set; }

	private Vector3 _targetPosition;

	[SerializeField]
	[Header("是否随boss死亡")]
	private bool _killedOnBossDeath = true;

	public virtual void SetTargetPosition (Vector3 targetPosition)
	{
		_targetPosition = targetPosition;
		// Only a negative x flips the mob; a non-negative x leaves its current facing unchanged.
		if (_targetPosition.x < 0)
		{
			flip (true);
		}
	}

	protected override void onEnterAliveStateFirstTime ()
	{
		base.onEnterAliveStateFirstTime ();


		if (_moveBehaviour != null)
		{
			_moveBehaviour.MoveToTargetPosition (_targetPosition);
		}
	}

	#region implemented abstract members of MobActor
	
	public override IList<string> InterestedEvents
	{
		get
		{
			// Copies the base list so the hero events stay subscribed alongside the boss death
			// event.
			List<string> interestedEvents = new List<string> (base.InterestedEvents);
			interestedEvents.Add (FlyMob.EVENT_DEAD);
			return interestedEvents;
		}
	}
	
	public override bool OnEvent (IGIIEvent zalvinorEvent)
	{
		switch (zalvinorEvent.Name)
		{
			case FlyMob.EVENT_DEAD:
				if (_killedOnBossDeath)
				{
					Dead ();
				}
				break;
		}
		
		// Base handling still runs for every event, including the hero state events.
		return base.OnEvent (zalvinorEvent);
	}
	#endregion
}
