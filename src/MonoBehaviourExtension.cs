/*
 * Runs delayed callbacks and animation-end callbacks on a given behaviour's coroutines, and finds
 * a child component by its object name. The plain-Action PlayAnimation wraps its action into the
 * (name, finished) form and runs it only when the state finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public static class MonoBehaviourExtension {
	/// <summary>
	/// Above zero waits that many seconds; zero waits to frame end; below zero runs the callback
	/// with no wait.
	/// </summary>
	public static IEnumerator DelayedCoroutine(this MonoBehaviour _monoBehaviour, Action callback, float delayBefore = -1, bool realtime = false)
	{
		if (delayBefore > 0)
		{
			if (realtime)
				yield return new WaitForSecondsRealtime(delayBefore);
			else
				yield return new WaitForSeconds(delayBefore);
		}
		else if (delayBefore == 0)
		{
			yield return new WaitForEndOfFrame();
		}

		if (callback != null) callback();
	}

	public static void StartCoroutineDelay(this MonoBehaviour _monoBehaviour, Action callback, float delay = -1, bool unscaled = false)
	{
		// A negative delay, including the default -1, calls callback at once without a coroutine.
		if (delay < 0)
		{
			callback();
			return;
		}
		_monoBehaviour.StartCoroutine(DelayedCoroutine(_monoBehaviour, callback, delay, unscaled));
	}

	public static void PlayAnimation(this MonoBehaviour _monoBehaviour, Animator _animator, string stateName, Action<string,bool> actionOnEnd) {
		_animator.Play(stateName);
		if (actionOnEnd!=null)
			_monoBehaviour.StartCoroutine(TestAnimationEnd(_animator, stateName, actionOnEnd));
	}

	public static IEnumerator TestAnimationEnd(Animator _animator, string stateName, Action<string, bool> actionOnEnd) {
		// Skips a frame so that layer 0 reports the newly played state.
		yield return new WaitForEndOfFrame();
		// Resumes once normalizedTime reaches 1 or another state takes over layer 0.
		yield return new WaitWhile(() => _animator.GetCurrentAnimatorStateInfo(0).IsName(stateName) && _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1);
		Debug.LogFormat("{0} time: {1}", stateName, _animator.GetCurrentAnimatorStateInfo(0).normalizedTime);

		// False means a different state replaced this one before it ended.
		var isFinished = _animator.GetCurrentAnimatorStateInfo(0).IsName(stateName);
		if (actionOnEnd != null) {
			if(isFinished) _animator.Play(stateName, 0, 1);
			actionOnEnd(stateName, isFinished);
		}
	}
	public static void PlayAnimation(this MonoBehaviour _monoBehaviour, Animator _animator, string stateName, Action actionOnEnd) {
		if (actionOnEnd == null) {
			_monoBehaviour.PlayAnimation(_animator, stateName, (Action<string, bool>)null);
		}
		else {
			_monoBehaviour.PlayAnimation(_animator, stateName, (name, isFinished)=> {
				Debug.LogFormat("[{2}].[{0}] done : {1}", stateName, isFinished, _monoBehaviour.name);
				if (isFinished && actionOnEnd != null) {
					actionOnEnd();
				}
			});
		}
	}
	/// <summary>
	/// Returns the first matching component among this object and its active children, or null.
	/// </summary>
	public static T GetComponentInChildrenByName<T>(this MonoBehaviour _monoBehaviour, string childName)where T : UnityEngine.Object {
		var comps = _monoBehaviour.GetComponentsInChildren<T>();
		T targetComp = null;
		foreach (var comp in comps) {
			if (comp.name == childName) {
				targetComp = comp;
				break;
			}
		}
		return targetComp;
	}
}
