/*
 * Tracks one run's score, pickups, treasures and shadow followers, and fires a
 * ZALVINORControlCenter event whenever one of those counters changes. FinishGame settles the run:
 * it folds the score into the account's best score, money, history and per-level record, then
 * saves and logs. The retry members limit retries and let one be paid for with money or earned by
 * an ad; before settlement CurrentMoney counts the unsettled score as spendable. Awake resets the
 * counters and creates the history record that AddShadow, PickPickup and the Add methods fill in.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家游戏数值的统计
/// </summary>
public class GameCounter : MonoBehaviour, IGIIEventObserver, IGIIEventObserverEx
{
	// 事件，计数器
	public const string EVENT_PICKUP_COUNT_CHANGE = "Event.GameCounter.Pickup.Count.Change";
	public const string EVENT_TREASURE_COUNT_CHANGE = "Event.GameCounter.Treasure.Count.Change";
	public const string EVENT_SHADOW_COUNT_CHANGE = "Event.GameCounter.Shadow.Count.Change";
	public const string EVENT_SCORE_UPDATED = "Event.GameCounter.Score.Updated";
		
	private int _retryCount = 0;
	public static GameCounter CurrentGame { get { return SingletonMonoBehaviour<GameCounter>.Instance; } }
	public bool Finished { get; set; }
	/// <summary>
	/// The Finished guard makes repeat calls do nothing. The first call credits Score to the best
	/// score and the money, appends the history record, updates the level record, saves each part
	/// and then the whole account, and only then sets Finished. NewRecord and NewLevelRecord keep
	/// whatever the two UpdateScore calls return.
	/// </summary>
	public void FinishGame()
	{
		if (!Finished)
		{
			// 结算游戏的收益
			this.NewRecord = GameApplication.Instance.CurrentAccount.UpdateScore(Score);
			GameApplication.Instance.CurrentAccount.Inventory.AddMoney(Score);
			GameApplication.Instance.CurrentAccount.SaveInventory(false);
				
			// 记录游戏历史
			Debug.LogFormat("CurrentGame: {0}", _gameData);
			GameApplication.Instance.CurrentAccount.History.Add(_gameData);
			Debug.LogFormat("History: {0}", GameApplication.Instance.CurrentAccount.History);
			GameApplication.Instance.CurrentAccount.SaveHistory(false);
			
			// The level record is fetched, updated and written back with UpdateLevelData before
			// SaveLevel, so the saved level data includes this run's score.
			GameData.LevelData ld = GameApplication.Instance.CurrentAccount.GetLevel(CurrentLevel);
			this.NewLevelRecord = ld.UpdateScore(Score);
			GameApplication.Instance.CurrentAccount.UpdateLevelData(CurrentLevel, ld);
			GameApplication.Instance.CurrentAccount.SaveLevel(false);

			GameApplication.Instance.CurrentAccount.Save();
				
			// CurrentMoney reads this flag, so once the score is in the inventory it is not added
			// a second time.
			this.Finished = true;
			
			AppLogger.Instance.ScoreEvent(Score);
			if (NewRecord)
			{
				AppLogger.Instance.BestScoreEvent(Score);
			}
		}
	}
		

	public int RetryCount
	{
		get { return _retryCount; }
		set { _retryCount = value; }
	}
		
	public bool CanRetry
	{
		get
		{
			// True only while no retry has been counted; one RetryByMoney or RetryByAds makes it
			// false.
			return _retryCount < 1;
		}
	}

	/// <summary>
	/// Before settlement the run's Score is not yet in the inventory, so it is added. For example,
	/// 200 in the inventory and a Score of 50 gives 250; after FinishGame it gives just the
	/// inventory total.
	/// </summary>
	public long CurrentMoney
	{
		get
		{
			if (!Finished)
			{
				return GameApplication.Instance.CurrentAccount.Inventory.Money + Score;
			}
			return GameApplication.Instance.CurrentAccount.Inventory.Money;
		}
	}

	public bool CanRetryByMoney
	{
		get
		{
			return CurrentMoney >= DataConfig.Instance._RetryPrice;
		}
	}

	/// <summary>
	/// This method does not test CanRetryByMoney, so callers check it first. It spends the
	/// configured retry price, saves the inventory and counts the retry.
	/// </summary>
	public void RetryByMoney()
	{
		GameApplication.Instance.CurrentAccount.Inventory.ConsumeMoney(DataConfig.Instance._RetryPrice);
		GameApplication.Instance.CurrentAccount.SaveInventory(true);
		RetryCount++;
		
		AppLogger.Instance.RetryByMoney();
	}

	public bool CanRetryByAds
	{
		// True only if no ad retry has been used and either a video or an interstitial ad is
		// ready. RetryByAds sets RewardedAdsPlayed, so this stays false after one ad retry.
		get { return !RewardedAdsPlayed && (AdsManager.IsVideoAdsReady() || AdsManager.IsInterstitialReady()); }
	}
		
	public void RetryByAds()
	{
		RewardedAdsPlayed = true;
		RetryCount++;
		
		AppLogger.Instance.RetryByAds();
	}
		
	public bool RewardedAdsPlayed { get; set; }		

	public bool ShouldPlayRewardedAds
	{
		get { return RewardedAdsPlayed;}
	}

	[SerializeField]
	private int _levelId;
	public int CurrentLevel
	{
		get { return _levelId; }
		set { _levelId = value; }
	}

	[SerializeField]
	private int _score;

	public int Score
	{
		get { return _score; }
		// Every assignment fires EVENT_SCORE_UPDATED with the new value. That includes the += in
		// PickPickup and the reset to 0.
		set
		{
			_score = value;
			ZALVINORControlCenter.Instance.FireEvent(EVENT_SCORE_UPDATED, _score);
		}
	}

	public bool NewRecord { get; set; }
	public bool NewLevelRecord { get; set; }

	/// <summary>
	/// Changed by AddShadow and RemoveLastShadow, and also used to stagger each new shadow's follow
	/// delay.
	/// </summary>
	public int ShadowCount;

	[SerializeField]
	private int _pickupPicked;

	// 收集的宝珠数量
	public int PickupPicked
	{
		get { return _pickupPicked; }
		// Every assignment logs the count and fires EVENT_PICKUP_COUNT_CHANGE with it.
		set
		{
			_pickupPicked = value;
			Debug.LogFormat("Pickup: {0}", _pickupPicked);
			ZALVINORControlCenter.Instance.FireEvent(EVENT_PICKUP_COUNT_CHANGE, _pickupPicked);
		}
	}

	[SerializeField]
	private int _treasurePicked;

	/// <summary>
	/// 收集的珍品数量
	/// </summary>
	/// <value>The treasures picked.</value>
	public int TreasurePicked
	{
		get { return _treasurePicked; }
		// Works like PickupPicked: each assignment logs the count and fires
		// EVENT_TREASURE_COUNT_CHANGE.
		set
		{
			_treasurePicked = value;
			Debug.LogFormat("Treasure: {0}", _treasurePicked);
			ZALVINORControlCenter.Instance.FireEvent(EVENT_TREASURE_COUNT_CHANGE, _treasurePicked);
		}
	}

	// 游戏历史数据，方便统计
	private GameData.HistoryData _gameData;

	[SerializeField]
	private List<ShadowActor> _shadows = new List<ShadowActor>();

	private void Awake()
	{
		resetCounter();
	}

	/// <summary>
	/// Starts a fresh history record and zeroes the shadow count, pickups and score. The property
	/// setters fire their events, so listeners see the zeros.
	/// </summary>
	private void resetCounter()
	{
		_gameData = new GameData.HistoryData();

		ShadowCount = 0;
		PickupPicked = 0;

		Score = 0;
	}

	/// <summary>
	/// 新加影子
	/// </summary>
	/// <param name="shadow">Shadow.</param>
	public void AddShadow(ShadowActor shadow)
	{
		_gameData.AddShadow(1);
		
		// The count is raised before StartFollowHero, so the delay uses this shadow's own place in
		// line. The third shadow with a DelayMove of 0.2 starts after 3 × 0.2 + 0.5 = 1.1.
		ShadowCount++;
		_shadows.Add(shadow);
		shadow.StartFollowHero(HeroActor.ActiveHero, ShadowCount * shadow.DelayMove + 0.5f);
		ZALVINORControlCenter.Instance.FireEvent(EVENT_SHADOW_COUNT_CHANGE, ShadowCount);
	}

	/// <summary>
	/// Removes the most recently added shadow, kills it and fires the count event. Does nothing
	/// when no shadow is tracked.
	/// </summary>
	public void RemoveLastShadow()
	{
		if (_shadows.Count > 0)
		{
			ShadowCount--;
			ShadowActor shadow = _shadows[_shadows.Count - 1];
			_shadows.RemoveAt(_shadows.Count - 1);
			shadow.Dead();
			
			ZALVINORControlCenter.Instance.FireEvent(EVENT_SHADOW_COUNT_CHANGE, ShadowCount);
		}
	}

	/// <summary>
	/// 捡宝珠
	/// </summary>
	/// <param name="pickup">Pickup.</param>
	public void PickPickup(BasePickupActor pickup)
	{
		// Only plain pickups raise PickupPicked; shadow-killer and treasure pickups change no
		// counter here.
		switch (pickup.Type)
		{
			case ActorType.PICKUP:
				PickupPicked++;
				break;
			case ActorType.PICKUP_SHADOW_KILLER:
				break;
			case ActorType.PICKUP_TREASURE:
				break;
		}
				
		// Every pickup type still adds its Score to the run and to the history's coin total.
		Score += pickup.Score;
		_gameData.AddCoin(pickup.Score);
	}

	/// <summary>
	/// 试练数据的统计
	/// </summary>
	/// <param name="boss">Boss.</param>
	public void AddBoss(FlyMob boss)
	{
		_gameData.AddBoss(1);
	}
		
	/// <summary>
	/// 统计英雄死亡次数
	/// </summary>
	/// <param name="hero">Hero.</param>
	public void AddHeroKilled(HeroActor hero)
	{
		_gameData.AddKilled(1);
	}
		
	/// <summary>
	/// 统计吃打手道具的数量
	/// </summary>
	/// <param name="skp">Skp.</param>
	public void AddShadowKiller(ShadowKillerPickup skp)
	{
		_gameData.AddShadowKiller(1);
	}

	#region Event Observation
	/// <summary>
	/// Registration with ZALVINORControlCenter follows the component's enabled state.
	/// </summary>
	void OnEnable()
	{
		ZALVINORControlCenter.Instance.RegisterEventObserverEx(this);
	}
	
	void OnDisable()
	{
		ZALVINORControlCenter.Instance.UnregisterEventObserverEx(this);
	}

	#region General Event Handling
	/// <summary>
	/// Builds the interest list once, on first need. addEventsToList is the hook that subclasses
	/// override to call addInterestedEvent; here it adds nothing, so the list stays empty.
	/// </summary>
	protected void initEventList()
	{
		if (null == _interestedEvents)
		{
			_interestedEvents = new List<string>();
			addEventsToList();
		}
	}

	protected virtual void addEventsToList()
	{
	}

	protected void addInterestedEvent(string eventName)
	{
		_interestedEvents.Add(eventName);
	}

	/// <summary>
	/// Accepts every event and returns true without acting on it.
	/// </summary>
	public virtual bool OnEvent(IGIIEvent evt)
	{
		return true;
	}

	private IList<string> _interestedEvents;
	public virtual IList<string> InterestedEvents
	{
		get
		{
			if (null == _interestedEvents)
			{
				initEventList();
			}
			return _interestedEvents;
		}
	}
	#endregion
	#endregion
}//end of class
