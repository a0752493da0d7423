/*
 * On start, immediately destroys every object listed in TempObjects, then schedules its own game
 * object for destruction.
 */
using UnityEngine;

public class RecycleBin : MonoBehaviour {

    public GameObject[] TempObjects;

	// Use this for initialization
	void Start () {
        clean();
	}

    void clean()
    {
        if (TempObjects != null && TempObjects.Length > 0) {
            foreach (var g in TempObjects)
            {
                DestroyImmediate(g);
            }
        }

        Destroy(gameObject);
    }
}
