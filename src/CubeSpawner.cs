/*
 * Spawns a randomly rotated copy of the prefab at this object's position about every Interval
 * seconds, without end, unless no prefab is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// 動作サンプル用スクリプトなので実用途では使用しない。
[AddComponentMenu("")]
public class CubeSpawner : MonoBehaviour 
{
	public Transform CubePrefab;
	public float Interval = 0.5f;

	void Start ()
	{
		if (CubePrefab == null)
		{
			return;
		}

		StartCoroutine(SpawnCube());
	}

	IEnumerator SpawnCube()
	{
		float timer = 0;
		while (true)
		{
			timer += Time.deltaTime;
			if (timer > Interval)
			{
				// Resets to zero, so any time past Interval is dropped.
				timer = 0;
				Instantiate(CubePrefab, transform.position, UnityEngine.Random.rotationUniform);
			}

			yield return null;
		}
	}
}
