/*
 * Serializable settings for one pooled prefab: initial and maximum counts, with a readable
 * summary.
 */
using System;
using UnityEngine;

[Serializable]
public class PoolObjectSetting
{
	public GameObject Prefab;
	public int InitSize;
	public int MaxSize = 10;
	public override string ToString()
	{
		return string.Format("[PoolObjectSetting] Object: [{0}], Size[{1}/{2}]", Prefab.name, InitSize, MaxSize);
	}
}
