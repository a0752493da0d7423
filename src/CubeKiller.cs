/*
 * Destroys any object whose collider enters this object's trigger.
 */
using UnityEngine;

/// 動作サンプル用スクリプトなので実用途では使用しない。
[AddComponentMenu("")]
public class CubeKiller : MonoBehaviour 
{
	private void OnTriggerEnter(Collider other)
	{
		Destroy(other.gameObject);
	}
}
