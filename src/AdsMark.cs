/*
 * Holds static ad flags and a counter; ShouldPlayAds always returns false.
 */
using UnityEngine;

public static class AdsMark
{
	public static bool PlayLater { get; set; }

	public static int Counter { get; set; }
	public static void ResetCounter()
	{
		Counter = 0;
	}

	public static bool ShouldPlayAds
	{
		get
		{
			return false;
		}
	}
}
