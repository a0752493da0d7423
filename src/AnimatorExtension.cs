/*
 * Plays an animator state and runs an action when it finishes.
 */
using UnityEngine;
using System;

public static class AnimatorExtension {

	public static void Play(this Animator animator_, string stateName,MonoBehaviour _mono, Action actionOnEnd) {
		_mono.PlayAnimation(animator_, stateName, actionOnEnd);
	}
}
