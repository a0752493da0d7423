/*
 * A static replay interface whose status is fixed: never available or recording, and always
 * reported as processed.
 */
using UnityEngine;

public static class AppleReplay
{
	public static bool IsAvailable
	{
		get { return false; }
	}
	
	public static void Start()
	{
	}
	
	public static void Stop()
	{
	}
	
	public static void Preview()
	{
	}
	
	public static void Discard()
	{
	}

	private static bool _processed = true;
	
	public static bool IsRecording
	{
		get {return false; }
	}

	public static bool IsProcessed
	{
		get {return true; }
	}
}
