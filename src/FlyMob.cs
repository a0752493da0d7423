/*
 * A boss mob that homes in on its target hero and switches the scene music while it lives. On its
 * first entry into the alive state it either just follows the hero or picks one of its configured
 * skills to cast several times. Casting runs in two steps: castSkill schedules castSkillOnce
 * through Invoke, which plays the cast animation, and when that animation state exits,
 * OnExitAnimationState calls onCastSkill to instantiate the skill prefab; _skillToCast carries the
 * chosen index between them. On death it restores the saved music and removes one or two shadows,
 * and when the death animation finishes it scatters five or six pickups and fires EVENT_DEAD_DONE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class FlyMob : MobActor
{
	public const string EVENT_BORN = "Event.FlyMob.Born";
	public const string EVENT_DEAD = "Event.FlyMob.Dead";
	public const string EVENT_DEAD_DONE = "Event.FlyMob.DeadDone";

	public override string DeadEvent
	{
		get
		{ 
			return EVENT_DEAD;
		}
	}

	public override string BornEvent
	{
		get
		{
			return EVENT_BORN;
		}
	}

	public SpriteRenderer _bodySprite;

	public float _MovingSpeed = 1;
	/// <summary>
	/// Speed multiplier used by move; set from the chosen skill's MoveRate, or 1 when no skill is
	/// cast.
	/// </summary>
	private float _moveRate = 1;

	[Header("技能列表")]
	public BossSkillConfig[] _Skills;

	public Transform _CastPosition;

	public float _TimeToLive = 5;

	/// <summary>
	/// Music that was playing before the boss music started; restored on death unless it is
	/// MusicEnum.NULL.
	/// </summary>
	private MusicEnum _saveBGM;

	public override void InitActor ()
	{
		base.InitActor ();
	}


	protected override void move (float deltaTime)
	{
		if (_targetHero != null)
		{
			Vector3 heroPos = _targetHero.transform.position;
			Vector3 dir = heroPos - transform.position;
			dir.Normalize ();

			// Moves straight toward the hero at _MovingSpeed scaled by _moveRate per second; with
			// speed 1 and rate 0.5 it covers 0.5 units each second.
			transform.position += dir * _MovingSpeed * deltaTime * _moveRate;

			flip (dir.x < 0);
		}
	}
	/// <summary>
	/// Keeps the sprite facing the hero every frame, including states in which move is not called.
	/// </summary>
	void LateUpdate ()
	{
		if (_targetHero != null)
		{
			Vector3 heroPos = _targetHero.transform.position;
			Vector3 dir = heroPos - transform.position;
			dir.Normalize ();
			flip (dir.x < 0);
		}
	}
	public override void StartFollowHero (HeroActor hero, float delay)
	{
		base.StartFollowHero (hero, delay);
	}


	#region state handler

	public override void OnEnterBornState ()
	{
		base.OnEnterBornState ();

		AudioController.Instance.PlaySound (SoundEnum.GAMEPLAY_GHOST_BORN_03);

		// Must be read before PlayBGM switches the track, or the special music would be saved
		// instead.
		_saveBGM = AudioController.Instance.CurrentBGM;
		GameApplication.Instance.ActiveScene.PlayBGM (GameApplication.Instance.ActiveScene.SpecialBGM);
		GameCounter.CurrentGame.AddBoss (this);
	}

	public override void OnEnterDeadState ()
	{
		base.OnEnterDeadState ();

		AudioController.Instance.PlaySound (SoundEnum.GAMEPLAY_GHOST_DIE_04);
		if (_saveBGM != MusicEnum.NULL)
		{
			AudioController.Instance.PlayMusic (_saveBGM, true);
		}

		//kill shadows
		int kills = Random.Range (0, 10);
		if (kills > 3)
		{
			kills = 1;
		} else
		{
			kills = 2;
		}

		for (int i = 0; i < kills; i++)
		{
			GameCounter.CurrentGame.RemoveLastShadow ();
		}
	}



	private IEnumerator killShadows (int kills)
	{
		for (int i = 0; i < kills; i++)
		{
			GameCounter.CurrentGame.RemoveLastShadow ();
			yield return new WaitForSeconds (0.1f);
		}
	}

	#endregion

	protected override void onEnterAnimationDeadDoneState ()
	{
		// Integer Random.Range excludes the upper bound, so this spawns 5 or 6 pickups.
		spawnBonus (Random.Range (5, 7));

		ZALVINORControlCenter.Instance.FireEvent (EVENT_DEAD_DONE, this);

		base.onEnterAnimationDeadDoneState ();
	}

	/// <summary>
	/// Spawns the bonus.
	/// </summary>
	private void spawnBonus (int count)
	{
		int powerupCounter = 0;
		ActorType pickupType = ActorType.PICKUP_BONUS_GOLD;
		for (int i = 0; i < count; i++)
		{
			// Each roll: below 80 gives gold, 80 up to 90 a diamond, and 90 or more a powerup.
			var rate = Random.Range (0f, 100f);

			if (rate >= 80 && rate < 90)
			{
				pickupType = ActorType.DIAMOND;
			} else if (rate >= 90)
			{
				pickupType = ActorType.POWERUP;
				powerupCounter++;
			} else
			{
				pickupType = ActorType.PICKUP_BONUS_GOLD;
			}

			if (pickupType == ActorType.POWERUP)
			{
				// A second powerup in the same drop, or any powerup while the hero's Life is above
				// 1, becomes a diamond, so at most one powerup drops.
				if (powerupCounter > 1 ||
				    HeroActor.ActiveHero.Life > 1)
				{//满血或者强化1次了，就不给了
					Debug.Log ("Powerup > 1, change to diamond");
					pickupType = ActorType.DIAMOND;
				}
			}
			Debug.LogFormat ("Rate: {0:F2}", rate);
			// The launch angle alternates sides and widens: i=0 gives 0°, i=1 gives 15°, i=2 gives
			// -30° and i=3 gives 45°; randomAngle is false so these angles are used as given.
			spawnBonusAtPosition (pickupType, transform.position, 15 * i * (i % 2 > 0 ? 1 : -1), Random.Range (1.5f, 2f), false);
		}
	}

	public override void OnExitAnimationState (Animator animator, string stateName)
	{
		switch (stateName)
		{
			case ANIMATION_STATE_CAST_SKILL:
				onCastSkill ();
				break;

			default:
				base.OnExitAnimationState (animator, stateName);
				break;
		}
	}

	private int _skillToCast;

	private void castSkill (int skillIndex, int times, float interval)
	{
		Debug.LogFormat ("CastSkill: skill={0}, {1} times, interval={2:F1}", skillIndex, times, interval);
		_skillToCast = skillIndex;
		for (int i = 0; i < times; i++)
		{
			// Each cast is delayed by interval*i, so 3 casts at an interval of 1.5 start at 0, 1.5
			// and 3 seconds; all of them read the same _skillToCast.
			Invoke ("castSkillOnce", interval * i);
		}
	}

	private void castSkillOnce ()
	{
		_bodyAnimator.Play (ANIMATION_STATE_CAST_SKILL);
	}

	private void onCastSkill ()
	{
		Debug.Log ("Cast Skill");
		// Reads the index stored by castSkill; the instance is only activated and cast from
		// _CastPosition if its prefab carries a Skill component.
		BossSkillConfig toCast = _Skills [_skillToCast];
		var skillObj = Instantiate (toCast.SkillPrefab).GetComponent <Skill> ();
		if (skillObj != null)
		{
			skillObj.gameObject.SetActive (true);
			skillObj.Cast (this, _targetHero, _CastPosition.position);
		}
	}

	protected override void onEnterAliveStateFirstTime ()
	{
		base.onEnterAliveStateFirstTime ();

		// With N skills the exclusive upper bound gives 0..N; the value N means no skill, so plain
		// following and each skill have equal odds of 1/(N+1).
		int skillIndex = Random.Range (0, _Skills.Length + 1);
		if (skillIndex >= _Skills.Length)
		{
			StartFollowHero (HeroActor.ActiveHero, 0);
			_moveRate = 1;
		} else
		{
			StartFollowHero (HeroActor.ActiveHero, 0);
			BossSkillConfig toCast = _Skills [skillIndex];

			_moveRate = toCast.MoveRate;
			castSkill (skillIndex, toCast.CastCount, toCast.Interval);
		}
	}
}
