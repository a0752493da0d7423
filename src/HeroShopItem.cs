/*
 * One cell in a hero shop list that shows a hero's price, picture and animation and moves between
 * locked, unlocked and selected states. The owning list fills it through UpdateData and registers
 * a select callback and a buy callback through AddListener. Assigning State restyles the cell
 * through updateState before storing the value. Unlocking asks the buy callback for approval; on
 * success it plays an effect and selects the hero after a delay, and on refusal it shakes the
 * cell.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.UI.Extensions;

public class HeroShopItem : MonoBehaviour {
	private const string ANI_STATE_SELECTED = "Selected";
	private const string ANI_STATE_UNSELECTED = "Unselected";

	public enum HeroItemState {
		LOCKED,
		UNLOCKED,
		SELECTED
	}

	/// <summary>
	/// Serialized so it can be set in the Inspector; that value does not go through the State
	/// setter, so the visuals follow it only once State is assigned.
	/// </summary>
	[SerializeField]
	HeroItemState _state;

	public HeroItemState State {
		get {
			return _state;
		}
		// updateState runs before the field changes and works only from the new value; assigning
		// the same state again still reapplies the visuals.
		set {
			updateState(value);
			_state = value;
		}
	}

	public int Hero;
	public Text _Price;
	public Button _UnlockButton;
	public Button _SelectButton;
	public Image _HeroImage;
	public Animator _HeroAnimator;
	public GameObject _UnlockEffectPrefab;

	public Image _CellImage;
	public Sprite _CellLockedSprite;
	public Sprite _CellUnlockedSprite;

	public GameObject _SelectedMark;

	Action<HeroShopItem> _onSelectedAction;
	Func<HeroShopItem, bool> _onBuyItem;

	// Use this for initialization
	void Awake () {
		_UnlockButton.onClick.AddListener (UnlockItem);
		_SelectButton.onClick.AddListener (SelectItem);
	}

	/// <summary>
	/// Ownership wins over selection: a hero that is not owned shows as LOCKED even when selected
	/// is true.
	/// </summary>
	public void UpdateData(int heroId, long price, Sprite heroImage, RuntimeAnimatorController animatorController, bool isOwned, bool selected) {
		_Price.text = string.Format ("{0}", price);
		_HeroImage.sprite = heroImage;
		_HeroAnimator.runtimeAnimatorController = animatorController;

		if (!isOwned) {
			State = HeroItemState.LOCKED;
		} else {
			if(!selected) {
				State = HeroItemState.UNLOCKED;
			} else {
				State = HeroItemState.SELECTED;
			}
		}
	}

	public void AddListener(Action<HeroShopItem> onHeroSelectedAction, Func<HeroShopItem, bool> buyItemAction) {
		_onSelectedAction = onHeroSelectedAction;
		_onBuyItem = buyItemAction;
	}

	void updateState(HeroItemState newState) {
		switch (newState) {
		case HeroItemState.LOCKED:
			_CellImage.sprite = _CellLockedSprite;
			_HeroAnimator.Play(ANI_STATE_UNSELECTED);
			_UnlockButton.gameObject.SetActive(true);
			_SelectButton.gameObject.SetActive(false);
			_SelectedMark.SetActive(false);
			break;
		case HeroItemState.UNLOCKED:
			_CellImage.sprite = _CellUnlockedSprite;
			_HeroAnimator.Play(ANI_STATE_UNSELECTED);
			_UnlockButton.gameObject.SetActive(false);
			_SelectButton.gameObject.SetActive(true);
			_SelectedMark.SetActive(false);
			break;
		case HeroItemState.SELECTED:
			_CellImage.sprite = _CellUnlockedSprite;
			_HeroAnimator.Play(ANI_STATE_SELECTED);
			_UnlockButton.gameObject.SetActive(false);
			_SelectButton.gameObject.SetActive(false);
			_SelectedMark.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// With no buy callback registered, result stays false and the cell only shakes.
	/// </summary>
	public void UnlockItem()
	{
		bool result = false;
		if (_onBuyItem != null) {
			result = _onBuyItem(this);
		}

		if (result) {
			_CellImage.sprite = _CellUnlockedSprite;

			GameObject effectGo = Instantiate (_UnlockEffectPrefab);
			effectGo.transform.SetParent (this.transform);
			effectGo.transform.SetAsLastSibling ();

			effectGo.GetComponent<RectTransform> ().localScale = Vector3.one;

			effectGo.GetComponent<RectTransform> ().anchoredPosition = _UnlockEffectPrefab.GetComponent<RectTransform> ().anchoredPosition;

			// The effect is destroyed after 2.3 seconds, and SelectItem is scheduled after the
			// same delay, so the selection follows the end of the effect.
			float effectDelay = 2.3f; //ellapsed 

			Destroy (effectGo, effectDelay);

			this.StartCoroutineDelay (SelectItem, effectDelay);
		} else {
			// A 0.5-second shake with strength 10 and vibrato 10 signals a refused purchase.
			this.transform.DOShakePosition(0.5f, 10, 10);
		}
	}

	/// <summary>
	/// Selects unconditionally and then notifies _onSelectedAction; this cell does not clear any
	/// other cell itself.
	/// </summary>
	public void SelectItem ()
	{
		AudioController.Instance.PlaySound(SoundEnum.UI_SHOP_SELECT_HERO_12);
		State = HeroItemState.SELECTED;

		if (_onSelectedAction != null) {
			_onSelectedAction(this);
		}
	}

	/// <summary>
	/// Only a selected cell falls back to UNLOCKED; locked and unlocked cells are left unchanged.
	/// </summary>
	public void Unselect ()
	{
		if (_state == HeroItemState.SELECTED) {
			State = HeroItemState.UNLOCKED;
		}
	}
}
