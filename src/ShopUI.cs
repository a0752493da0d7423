/*
 * Runs the hero shop: it gets one HeroShopItem per slot, fills each from the hero config and the
 * account inventory, and routes item select and buy callbacks back here. Selecting a hero makes it
 * the inventory's hero in battle; buying takes the price from money, grants the hero, saves and
 * logs it. The left and right navigation buttons nudge the horizontal scroll position. A banner ad
 * is shown while the shop is up, and the inventory is saved when it hides.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShopUI : UIBase
{
	public Button _CloseButton = null;
	public Text _MoneyText = null;

	public NavigateButton _NavLeftButton = null;
	public NavigateButton _NavRightButton = null;

	public ScrollRect _ScrollArea = null;
	public HeroShopItem _HeroItemPrefab = null;
	/// <summary>
	/// One slot per hero; when items are created here, the item in slot i is given hero id i.
	/// </summary>
	public Transform[] _HeroItemBasePositions = null;

	/// <summary>
	/// Each pressed notification moves the normalized scroll by _ScrollStep / _ScrollContentLength,
	/// which with the defaults 0.05 / 2800 is about 0.0000179.
	/// </summary>
	public float _ScrollStep = 0.05f;
	public float _ScrollContentLength = 2800.0f;

	public HeroShopItem[] _HeroItems = null;
	private HeroShopItem _currentSelectedHeroItem = null;
	public int SelectedHeroId { get; set; }

	public override void StaticBindUIComponents()
	{
		base.StaticBindUIComponents();

		_UIType = "UI_SHOP";

		_CloseButton = this.GetComponentInChildrenByName<Button>("CloseButton");
		_NavLeftButton = this.GetComponentInChildrenByName<NavigateButton>("LeftButton");
		_NavRightButton = this.GetComponentInChildrenByName<NavigateButton>("RightButton");

		_ScrollArea = this.GetComponentInChildrenByName<ScrollRect>("ScrollAreaPanel");

		_MoneyText = this.GetComponentInChildrenByName<Text>("MoneyText");

		// Items already in the hierarchy are reused; only when there are none is the prefab cloned
		// into every base position, which then needs both the prefab and the positions set.
		_HeroItems = this.GetComponentsInChildren<HeroShopItem>();
		if( (_HeroItems == null)||(_HeroItems.Length <= 0) )
		{
			_HeroItems = new HeroShopItem[_HeroItemBasePositions.Length];

			for( int i = 0, imax = _HeroItemBasePositions.Length; i < imax; ++i )
			{
				HeroShopItem heroItem = Instantiate<HeroShopItem>(_HeroItemPrefab);
				heroItem.transform.SetParent(_HeroItemBasePositions[i]);
				heroItem.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

				_HeroItems[i] = heroItem;
				_HeroItems[i].Hero = i;
				_HeroItems[i].name = string.Format("Hero_{0}", i);
			}
		}
	}

	protected override void onShowReady()
	{
		base.onShowReady();
		AdsManager.ShowBanner();
	}

	protected override void onHideReady()
	{
		base.onHideReady();
		AdsManager.RemoveBanner();

		// Selecting a hero only changes the inventory in memory, so this save is what keeps a new
		// selection.
		GameApplication.Instance.CurrentAccount.SaveInventory();
	}

	#region UI binding

	protected override void BindUIComponents()
	{
		base.BindUIComponents();

		bindCloseButton(_CloseButton, SoundEnum.UI_DEFAULT_CLICK_01);

		_NavLeftButton.onPressed += onNavLeft;
		_NavRightButton.onPressed += onNavRight;

		if( _HeroItems != null )
		{
			for( int i = 0, imax = _HeroItems.Length; i < imax; ++i )
			{
				_HeroItems[i].AddListener(onSelectHero, onBuyHero);
			}
		}
	}

	#endregion

	protected override void UpdateData()
	{
		base.UpdateData();

		SelectedHeroId = GameApplication.Instance.CurrentAccount.Inventory.HeroInBattle;

		if( _HeroItems != null )
		{
			for( int i = 0, imax = _HeroItems.Length; i < imax; ++i )
			{
				_HeroItems[i].AddListener(onSelectHero, onBuyHero);

				int heroId = _HeroItems[i].Hero;
				HeroData heroData = DataConfig.Instance.GetHeroData(heroId);

				bool possessed = GameApplication.Instance.CurrentAccount.Inventory.IsHeroPossessed(heroId);
				bool selected = (SelectedHeroId == heroId);

				_HeroItems[i].UpdateData(
					heroId,
					heroData.Price,
					heroData.Image,
					heroData.AnimatorController,
					possessed,
					selected
				);

				// onSelectHero calls Unselect on this item, so the hero in battle must match one
				// of the items before a selection is made.
				if( selected == true ) _currentSelectedHeroItem = _HeroItems[i];
			}
		}

		_MoneyText.text = GameApplication.Instance.CurrentAccount.Inventory.Money.ToString();
	}

	private void onNavLeft(bool v)
	{
		if(v) moveScrollRect(-_ScrollStep / _ScrollContentLength);
	}

	private void onNavRight(bool v)
	{
		if(v) moveScrollRect(_ScrollStep / _ScrollContentLength);
	}

	/// <summary>
	/// Clamps to [0, 1]: from 0.00001 a left step of 0.0000179 stops at 0 instead of going
	/// negative.
	/// </summary>
	private void moveScrollRect(float v)
	{
		var p = _ScrollArea.horizontalNormalizedPosition;
		p += v;
		if (p < 0) p = 0;
		if (p > 1) p = 1;

		_ScrollArea.horizontalNormalizedPosition = p;
	}

	/// <summary>
	/// The new item's own selected state is not set here.
	/// </summary>
	private void onSelectHero(HeroShopItem item)
	{
		_currentSelectedHeroItem.Unselect();
		_currentSelectedHeroItem = item;

		GameApplication.Instance.CurrentAccount.Inventory.SelectHero(item.Hero);
		SelectedHeroId = item.Hero;
	}

	/// <summary>
	/// Returns true after a purchase and false, with nothing changed, when money is below the
	/// price: 200 money against a price of 300 fails, and 300 against 300 succeeds.
	/// </summary>
	private bool onBuyHero(HeroShopItem item)
	{
		HeroData heroData = DataConfig.Instance.GetHeroData(item.Hero);

		if (GameApplication.Instance.CurrentAccount.Inventory.Money >= heroData.Price )
		{
			AudioController.Instance.PlaySound(SoundEnum.UI_SHOP_UNLOCK_11);

			GameApplication.Instance.CurrentAccount.Inventory.ConsumeMoney(heroData.Price);
			GameApplication.Instance.CurrentAccount.Inventory.PossessHero(item.Hero);

            GameApplication.Instance.CurrentAccount.SaveInventory();

            AppLogger.Instance.BuyRole(item.Hero, (int)heroData.Price);
        }
		else
		{
            return false;
		}

		return true;
	}

	#region Events

	protected override void addEventsToList()
	{
		base.addEventsToList();

		addInterestedEvent(InventoryData.EVENT_MONEY_CHANGE);
	}

	public override bool OnEvent(IGIIEvent zalvinorEvent)
	{
		bool handled = true;

		switch (zalvinorEvent.Name)
		{
		case InventoryData.EVENT_MONEY_CHANGE:
			_MoneyText.text = GameApplication.Instance.CurrentAccount.Inventory.Money.ToString();
			break;

		default:
			handled = base.OnEvent(zalvinorEvent);
			break;
		}

		return handled;
	}

	#endregion
}
