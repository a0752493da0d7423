/*
 * An enemy that replays the hero's recorded movement. StartFollowHero copies the hero's current
 * pose, fades the shadow in, makes it alive after the delay and starts a StateRecorder; on each
 * alive frame move pops one record and copies its position, scale and the shadow version of its
 * sprite. Recording pauses while the hero is dead or transforming and while the shadow dies, and
 * resumes when the hero returns. Death first shakes the shadow in a preparation state, then enters
 * the dead state, which hides the sprite and spawns a kill effect; when the dead animation
 * finishes, a single pickup drops and the effect is removed.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class ShadowActor : MobActor
{
	/// <summary>
	/// Alpha held before fading to full, both when the shadow appears and after the hero revives.
	/// </summary>
	private const float IDLE_ALPHA = 0.35f;

	StateRecorder _recorder;

	[SerializeField]
	private SpriteRenderer _bodyRenderer;

	public GameObject _shadowKilledEffect;

	private GameObject _effectObj;


	public override void InitActor ()
	{
		base.InitActor ();
		if (_recorder == null)
		{
			_recorder = GetComponent <StateRecorder >();
		}
	}

	public override void StartFollowHero (HeroActor hero, float delay)
	{
		base.StartFollowHero (hero, delay);

		copyHeroState (hero.CurrentState);

		// Holds IDLE_ALPHA for delay minus 0.5 seconds, then fades to 1 over 0.5 seconds, so the
		// fade ends as GoAlive runs; with a delay of 2 it waits 1.5 seconds.
		changeAlpha (IDLE_ALPHA, delay - 0.5f, 1, 0.5f);
		this.StartCoroutineDelay (() =>
		{
			GoAlive ();
		}, delay, false);

		// Looked up again in case InitActor has not set the recorder yet.
		if (_recorder == null)
		{
			_recorder = GetComponent <StateRecorder >();
		}
		if (_recorder != null)
		{
			_recorder.TargetHero = hero;
			_recorder.StartRecord (true);
		}
	}

	private void changeAlpha (float beginAlpha, float stayDuration, float finalAlpha, float duration)
	{
		Color col = _bodyRenderer.color;
		col.a = beginAlpha;
		_bodyRenderer.color = col;

		Sequence sq = DOTween.Sequence ();
		sq.AppendInterval (stayDuration);
		sq.Append (DOTween.ToAlpha (() =>
		{
			return _bodyRenderer.color;
		}, pNewValue =>
		{
			_bodyRenderer.color = pNewValue;
		}, finalAlpha, duration));

		sq.Play ();
	}

	protected override void move (float deltaTime)
	{
		if (_recorder != null)
		{
			// Pops at most one record per alive frame; a null record leaves the shadow where it
			// is.
			HeroStateRecord record = _recorder.PopRecord ();

			if (record != null)
			{
				copyHeroState (record.State);
			}
		}
	}

	private void copyHeroState (HeroState state)
	{
		transform.localScale = state.Scale;
		transform.position = state.Position;

		if (state.BodySprite != null)
		{
			_bodyRenderer.sprite = SpriteManager.Instance.GetSprite (getShadowSpriteName (state.BodySprite.name));
		}
	}

	private string getShadowSpriteName (string heroSpriteName)
	{
		// Inserts the suffix just before the last underscore, so "a_1" becomes "a" plus the suffix
		// plus "_1"; a name without an underscore gives string.Empty as the name to look up.
		int n = heroSpriteName.LastIndexOf ("_");
		string result = string.Empty;
		if (n >= 0)
		{
			result = heroSpriteName.Insert (n, "_影子");
		}

		return result;
	}

	public override void Dead ()
	{
		_isDead = true;
		// Does not call the base Dead; it enters the prepare-to-dead state, where the shake plays
		// before the real dead state.
		switchState (createPrepareToDeadState ());
	}

	public override void OnEnterPrepareToDeadState ()
	{
		base.OnEnterPrepareToDeadState ();
		
		_recorder.StartRecord (false);
		// Shakes horizontally for one second, then ReadyToDead switches to the dead state.
		transform.DOShakePosition (1, Vector3.right * 0.5f, 10, 90, false).OnComplete (ReadyToDead);
	}

	public void ReadyToDead ()
	{
		switchState (createDeadState ());
	}

	#region implemented states

	#region IGIIEventObserverEx implementation

	public override void OnEnterHeroDeadState ()
	{
		base.OnEnterHeroDeadState ();
		
		// Stops recording so the shadow holds still while the hero is dead.
		_recorder.StartRecord (false);
	}

	public override void OnEnterHeroReviveState ()
	{
		base.OnEnterHeroReviveState ();

		// Dims at once; the fade back to full alpha starts when the revive state is left.
		Color col = _bodyRenderer.color;
		col.a = IDLE_ALPHA;
		_bodyRenderer.color = col;
	}

	public override void OnEnterBornState ()
	{
		base.OnEnterBornState ();

		AudioController.Instance.PlaySound (SoundEnum.GAMEPLAY_SHADOW_BORN_07);
	}

	public override void OnExitHeroReviveState ()
	{
		base.OnExitHeroReviveState ();
		
		// Resumes the replay, holds the idle alpha for 0.5 seconds, then fades to full over 0.5
		// seconds.
		_recorder.StartRecord (true);

		changeAlpha (IDLE_ALPHA, 0.5f, 1, 0.5f);
	}

	public override void OnEnterHeroTransformState ()
	{
		base.OnEnterHeroTransformState ();
		
		_recorder.StartRecord (false);
	}
	
	public override void OnExitHeroTransformState ()
	{
		base.OnExitHeroTransformState ();

		_recorder.StartRecord (true);
	}

	#endregion

	public override void OnEnterDeadState ()
	{
		base.OnEnterDeadState ();

		_recorder.StartRecord (false);

		AudioController.Instance.PlaySound (SoundEnum.GAMEPLAY_SHADOW_DIE_10);

		// Color.clear hides the body while the kill effect plays in its place.
		_bodyRenderer.color = Color.clear;
		if (_shadowKilledEffect != null)
		{
			_effectObj = Instantiate (_shadowKilledEffect);
			_effectObj.transform.position = transform.position;
		}
	}

	protected override void onEnterAnimationDeadDoneState ()
	{
		// The base call destroys the object, but Unity's Destroy takes effect at the end of the
		// frame, so the drop below still uses this transform.
		base.onEnterAnimationDeadDoneState ();

		//spawn bonus 1 gold
		var rate = UnityEngine.Random.Range (0, 100);
		ActorType pickupType = ActorType.PICKUP_BONUS_GOLD;
		if (rate >= 80 && rate < 95)
		{
			pickupType = ActorType.DIAMOND;
		} else if (rate >= 95)
		{
			pickupType = ActorType.POWERUP;
		}

		// A powerup is turned into a diamond while the hero's Life is above 1.
		if (HeroActor.ActiveHero.Life > 1 && 
			pickupType == ActorType.POWERUP)
		{//满血或者强化1次了，就不给了
			Debug.Log ("Powerup > 1, change to diamond");
			pickupType = ActorType.DIAMOND;
		}
		spawnBonusAtPosition (pickupType, transform.position);


		if (_effectObj != null)
		{
			_effectObj.SetActive (false);
			// Hides the effect at once and destroys it 0.02 seconds later.
			Destroy (_effectObj, 0.02f);
		}
	}
	#endregion

}
