/*
 * Spawns one prebuilt platform layout by index, picking a random one when the index is out of
 * range, and mirrors it horizontally half the time.
 */
using UnityEngine;

public class PlatformControl : MonoBehaviour
{
	public GameObject[] _PrebuiltPlatforms;

	public PlatformBuilder CreatePlatform(int idx)
	{
		if (idx < 0 || idx >= _PrebuiltPlatforms.Length)
		{
			idx = UnityEngine.Random.Range(0, _PrebuiltPlatforms.Length);
		}
		
		PlatformBuilder pb = Instantiate(_PrebuiltPlatforms[idx]).GetComponent<PlatformBuilder>();
		
		Vector3 sc = pb.transform.localScale;
		sc.x *= Random.Range(0f, 1f) < 0.5 ? 1 : -1;
		pb.transform.localScale = sc;
		
		return pb;
	}
}//end of class
