/*
 * Singleton analytics wrapper over Umeng. It starts the SDK once and keeps a current level id that
 * the level start, finish and fail calls and the score event share. It also logs retries, hero
 * purchases and use, scores and best-score buckets.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppLogger : ISingleton
{
	public static class ChannelId
	{
		public const string APPLE    = "Apple";
		public const string GLOBAL   = "Global";
		public const string GOOGLE_PLAY= "GooglePlay";
		public const string AMAZON   = "Amazon";
		public const string CHINA    = "China";
		public const string CHINA_163  = "163";
		public const string CHINA_TAPTAP = "TapTap";
	}

	const string UMENG_IOS_ID = "YOUR_UMENG_IOS_APP_KEY";
	const string UMENG_ANDROID = "YOUR_UMENG_ANDROID_APP_KEY";

	public static class ITEMS
	{
		public const string RETRY_BY_MONEY = "RetryByMoney";
		public const string RETRY_BY_ADS   = "RetryByAds";
	}

	private const string LEVEL_DEFAULT = "level.99.00";

	public static AppLogger Instance
	{
		get
		{
			return Singleton<AppLogger>.Instance;
		}
	}
	
	private bool _inited = false;

	public bool Init()
	{
		initOnce();

		return true;
	}

	private void initOnce()
	{
		if( _inited == false )
		{
			// Always starts with the Android key and the GooglePlay channel.
			Umeng.Analytics.StartWithAppKeyAndChannelId(UMENG_ANDROID, ChannelId.GOOGLE_PLAY);
			_inited = true;
		}
	}

	private string _currentLevelId = string.Empty;

	/// <summary>
	/// Pads both parts to two digits: (3, 7) gives level.03.07.
	/// </summary>
	public string Level(int level, int subLevel)
	{
		return string.Format("level.{0:D2}.{1:D2}", level, subLevel);
	}

	/// <summary>
	/// An empty id falls back to LEVEL_DEFAULT; the id must not be null, since its Length is read.
	/// </summary>
	public void StartLevel(string levelId)
	{
		if( levelId.Length <= 0 )
		{
			_currentLevelId = LEVEL_DEFAULT;
		}
		else
		{
			_currentLevelId = levelId;
		}

		Umeng.GA.StartLevel(_currentLevelId);
	}

	public void StartLevel(int level, int subLevel)
	{
		StartLevel(Level(level, subLevel));
	}

	/// <summary>
	/// An empty id reuses the last id started or passed in.
	/// </summary>
	public void FinishLevel(string levelId = "")
	{
		if( levelId.Length > 0 )
		{
			_currentLevelId = levelId;
		}

		Umeng.GA.FinishLevel(_currentLevelId);
	}

	public void FailLevel(string levelId = "")
	{
		if( levelId.Length > 0 )
		{
			_currentLevelId = levelId;
		}

		Umeng.GA.FailLevel(_currentLevelId);
	}

	public void RetryByMoney()
	{
		Umeng.GA.Use(ITEMS.RETRY_BY_MONEY, 1, 0);
	}

	public void RetryByAds()
	{
		Umeng.GA.Use(ITEMS.RETRY_BY_ADS, 1, 0);
	}

	string getRoleId( int roleId )
	{
		// Role 5 gives Hero_05.
		return string.Format("Hero_{0:D2}", roleId);
	}

	public void BuyRole(int roleId, int price)
	{
		var heroId = getRoleId(roleId);
		Umeng.GA.Buy(heroId, 1, price);
	}

	public void UseRole(int roleId)
	{
		Umeng.GA.Use(getRoleId(roleId), 1, 0);
	}

	public void ScoreEvent(int score)
	{
		var info = new Dictionary<string, string>();
		info["Level"] = _currentLevelId;
		Umeng.Analytics.Event("Score", info, score);
	}

	public void BestScoreEvent(int score)
	{
		string eventName = string.Empty;

		// Buckets by tens, rounded up past the score: 0 to 9 gives BestScore010, 37 gives
		// BestScore040, 149 gives BestScore150, and 150 or more gives BestScore150plus.
		int bestVal = (score / 10) + 1;

		if( bestVal <= 15 )
		{
			eventName = string.Format("{0}{1:D3}", "BestScore", bestVal*10);
		}
		else
		{
			eventName = string.Format("{0}{1}", "BestScore", "150plus");
		}

		Umeng.Analytics.Event(eventName);
	}
}
