/*
 * Lazily builds one T with its parameterless constructor and keeps it only if Init returns true.
 * Destroy clears it, so the next access builds a new one.
 */
using System;

public interface ISingleton {
	bool Init();
}
public class Singleton<T> where T: class, ISingleton{

	protected static T instance;

	public static T Instance{
		get {
			if (instance == null) {
				instance = Activator.CreateInstance (typeof(T)) as T;
				if (instance.Init () == false) {
					instance = null;
				}	
			}

			return instance;
		}
	}

	public static void Destroy ()
	{
		if (instance != null) {
			instance = null;
		}
	}
}
