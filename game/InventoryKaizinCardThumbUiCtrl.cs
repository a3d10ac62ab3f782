/*
 * Thumbnail for one card in the card inventory, wrapping a KaizinCardInfoThumbUiCtrl that draws
 * the card itself. SetMode switches between two modes. In normal mode, clicks and presses go to
 * the inherited long-touch controller, and LongTouchCtrl_ClickCb sends the card's data through
 * CvEventMgr. In sell mode, a click toggles a checked flag and reports it with _slotIndex. Blocked
 * cards show an unable-select overlay that makes OnClick and OnPress return early.
 * UpdateSelectedNo and ResetSelectedNo show and clear a numbered, tinted selection mark.
 */
using System;
using UnityEngine;

public class InventoryKaizinCardThumbUiCtrl : KaizinCardLongTouchUiCtrl
{
	public PrefabSlot	_KaizinCardItemUi;			// 快신카드 ui
	public UILabel		_selectedNoLb		= null;
	public UISprite		_selectedNoSp		= null;
	public GameObject	_unableSelectSp		= null;
	public GameObject	_unableSelectLb		= null;
	public GameObject	_lockSp				= null;

	/// <summary>
	/// True while clicks toggle _isChecked instead of going to the long-touch controller.
	/// </summary>
	private bool		_isMode				= false;
	private bool		_isChecked			= false;
	private int			_selectedNo			= 0;

	/// <summary>
	/// Sent along with the checked state, so the receiver knows which slot changed.
	/// </summary>
	public int			_slotIndex			{ set; get; }	// 슬롯 Index

	public override void Init (IUiInitData initData = null)
	{
		base.Init(initData);
		// Must run before UpdateUi, SetMode and the click handlers, all of which read
		// _kaizinCardItemUiCtrl.
		_kaizinCardItemUiCtrl = _KaizinCardItemUi._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
		_kaizinCardItemUiCtrl.Init();
	}

	public void ActivateAndUpdateUi (KaizinCardDataCv kaizinCardDataCv)
	{
		Activate();
		UpdateUi(kaizinCardDataCv);
	}

	public override void Activate ()
	{
		base.Activate();

		// Activation hides the selection number, the unable-select overlay and the lock icon, so
		// SetMode and UpdateSelectedNo must be called again afterwards to show them.
		NGUITools.SetActive(_selectedNoLb.gameObject, false);
		NGUITools.SetActive(_selectedNoSp.gameObject, false);
		NGUITools.SetActive(_unableSelectSp, false);
		NGUITools.SetActive(_unableSelectLb, false);
		NGUITools.SetActive(_lockSp.gameObject, false);
	}

	public void UpdateUi (KaizinCardDataCv kaizinCardDataCv)
	{
		_kaizinCardItemUiCtrl.UpdateUi(kaizinCardDataCv);
	}

	public void SetMode (bool isMode)
	{
		_isMode = isMode;

		// Reads the data last given to UpdateUi, so SetMode must follow UpdateUi.
		bool isEquipped			= _kaizinCardItemUiCtrl._kaizinCardDataCv._isEquipped;
		bool isLinkedByDeck		= _kaizinCardItemUiCtrl._kaizinCardDataCv._isLinkedByDeck;
		bool isLock				= _kaizinCardItemUiCtrl._kaizinCardDataCv._isLock;
		bool isSupporter		= _kaizinCardItemUiCtrl._kaizinCardDataCv._supporterType != SupporterType.None;
		bool isLockType			= _kaizinCardItemUiCtrl._kaizinCardDataCv._lockType != KaizinCardLockType.None;

		// In mode, any one of equipped, deck-linked, locked, supporter or a lock type blocks
		// selection. For example, an unlocked, unequipped supporter card still gets the overlay.
		if (isMode && (isEquipped || isLinkedByDeck || isLock || isSupporter || isLockType))
		{
			NGUITools.SetActive(_unableSelectSp, true);
			NGUITools.SetActive(_unableSelectLb, true);
			NGUITools.SetActive(_lockSp, false);
		}
		else
		{
			NGUITools.SetActive(_unableSelectSp, false);
			NGUITools.SetActive(_unableSelectLb, false);
			NGUITools.SetActive(_lockSp, false);
		}

		// The lock icon shows only outside the mode and only for a locked card. This check decides
		// its final state.
		if (!isMode && isLock)
		{
			NGUITools.SetActive(_lockSp, true);
		}
		else
		{
			NGUITools.SetActive(_lockSp, false);
		}
	}

	public void UpdateSelectedNo (int selectedNo)
	{
		_selectedNo = selectedNo;

		// 表示変更
		NGUITools.SetActive(_selectedNoLb.gameObject, true);
		NGUITools.SetActive(_selectedNoSp.gameObject, true);
		_selectedNoLb.text	= _selectedNo.ToString();

		// 色合い変更
		Color tintColor = ClientViewConst._setting._tintColor_Select;
		// The tint goes through the inner controller. ResetSelectedNo undoes it only for cards
		// that are not equipped, deck-linked or locked.
		_kaizinCardItemUiCtrl.UpdateColor(tintColor);
	}

	public void ResetSelectedNo ()
	{
		_selectedNo = 0;

		NGUITools.SetActive(_selectedNoLb.gameObject, false);
		NGUITools.SetActive(_selectedNoSp.gameObject, false);

		// 装備中・デッキ連携中・ロック中でなければ色合いを元に戻す
		if (_kaizinCardItemUiCtrl != null)
		{
			bool isEquipped		= _kaizinCardItemUiCtrl._kaizinCardDataCv._isEquipped;
			bool isLinkedByDeck	= _kaizinCardItemUiCtrl._kaizinCardDataCv._isLinkedByDeck;
			bool isLock			= _kaizinCardItemUiCtrl._kaizinCardDataCv._isLock;

			// Equipped, deck-linked or locked cards keep their tint. Others, including supporter
			// or lock-type cards, return to white. A null inner controller, as before Init, skips
			// this step.
			if (!isEquipped && !isLinkedByDeck && !isLock)
			{
				_kaizinCardItemUiCtrl.UpdateColor(Color.white);
			}
		}
	}

	public override void Reset ()
	{
		base.Reset();
		// Clears the selection mark and the checked flag, so a reused thumbnail starts unselected.
		ResetSelectedNo();

		_isChecked = false;
	}

	public bool isChecked
	{
		set { _isChecked = value; }
		get { return _isChecked; }
	}

	protected override void OnClick ()
	{
		// 押せないなら帰る
		if (_unableSelectSp.activeInHierarchy)
		{
			return;
		}

		// 通常モード
		if (!_isMode)
		{
			// Normal mode hands the click to the inherited long-touch controller.
			_longTouchCtrl.OnClick();
		}
		// 판매モード
		else
		{
			_isChecked = !_isChecked; // 값을 반전(반전시킨 값을 send에 넘긴다)
			// The failure callback sets false rather than the prior value. So after a failure the
			// card is unchecked: a failed check goes true to false, and a failed uncheck stays
			// false.
			CvEventMgr.SendSetCheckedSellCardEvent(new CvEventMgr.SetCheckedSellCardEventArgs(_slotIndex, _isChecked), (System.EventArgs args) =>
			{
				_isChecked = false; // 실패하면 false 로 되돌림
			});
		}

		// 効果音
		ClientViewConst._soundMgrCtrl.OneShotPlay(SoundNames.base_select);
	}

	protected override void OnPress (bool isPressed)
	{
		// 押せないなら帰る
		if (_unableSelectSp.activeInHierarchy)
		{
			return;
		}

		// 通常モードの時だけ実行
		if (!_isMode)
		{
			// Presses feed long-touch handling only in normal mode. In the other mode a press does
			// nothing.
			_longTouchCtrl.OnPress(isPressed);
		}
	}

	/// <summary>
	/// Sends the inner controller's card data, which is the data last passed to UpdateUi.
	/// </summary>
	protected override void LongTouchCtrl_ClickCb ()
	{
		// Inventory 画面の場合
		CvEventMgr.SendClickKaizinCardThumbUiEvent(new CvEventMgr.ClickKaizinCardThumbUiEventArgs(_kaizinCardItemUiCtrl._kaizinCardDataCv));
	}
}
