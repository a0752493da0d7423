/*
 * Gives static access to the one scene component of type T, searched for once and cached.
 * DestroyExtraObjects keeps that component's object across scene loads and destroys any other
 * object passed in.
 */
using UnityEngine;
using System;

public class SingletonMonoBehaviour<T> where T:MonoBehaviour {

	protected static T instance;

	public static T Instance {
		get {
			// Unity's == treats a destroyed object as null, so a destroyed instance triggers a
			// fresh search.
			if (instance == null) {
				instance = (T)UnityEngine.Object.FindObjectOfType(typeof(T));
			}

			return instance;
		}
	}
	static public bool DestroyExtraObjects(GameObject obj) {
		var isDestroyed = false;

		if (obj != SingletonMonoBehaviour<T>.Instance.gameObject) {
			UnityEngine.Object.Destroy(obj);
			isDestroyed = true;
		}else {
			UnityEngine.Object.DontDestroyOnLoad(obj);
		}

		return isDestroyed;
	}
	static public bool DestroyExtraObjects(MonoBehaviour scriptObj) {
		return DestroyExtraObjects(scriptObj.gameObject);
	}

}
