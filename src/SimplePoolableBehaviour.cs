/*
 * Base for pooled objects whose hooks do nothing by default. ReturnToPool waits the given seconds
 * in game time, then releases this behaviour back to ObjectPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimplePoolableBehaviour : MonoBehaviour, IPoolableBehaviour
{
	public virtual void OnReleaseToPool()
	{
	}
	public virtual void ResetToDefault()
	{
	}
	public virtual GameObject GetGameObject()
	{
		return gameObject;
	}

	public virtual void ReturnToPool(float delay)
	{
		StartCoroutine(returnToPoolAfterDelay(delay));
	}

	protected IEnumerator returnToPoolAfterDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		ObjectPool.ReleaseObject(this);
	}
}
