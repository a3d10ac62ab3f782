/*
 * Adds long-press handling to a card thumbnail. Unity input callbacks go to a LongTouchCtrl, which
 * calls back for a click or a long press. A long press queues a detail popup for the card shown by
 * _kaizinCardItemUiCtrl.
 */
using UnityEngine;

public class KaizinCardLongTouchUiCtrl : AKaizinCardThumbUiCtrl {

	protected LongTouchCtrl _longTouchCtrl = new LongTouchCtrl();
	/// <summary>
	/// Only this class or subclasses can assign it. It must be set before a long press, because the
	/// callback reads its card.
	/// </summary>
	public KaizinCardInfoThumbUiCtrl _kaizinCardItemUiCtrl { get; protected set; }

	public override void Init(IUiInitData initData = null)
	{
		base.Init (initData);
		_longTouchCtrl.Init (LongTouchCtrl_ClickCb, LongTouchCtrl_LongPressCb);
	}


	void Update ()
	{
		_longTouchCtrl.Update ();
	}

	protected virtual void OnClick ()
	{
		_longTouchCtrl.OnClick ();
	}

	protected virtual void OnPress (bool isPressed)
	{
		_longTouchCtrl.OnPress (isPressed);
	}

	void OnDrag (Vector2 delta)
	{
		_longTouchCtrl.OnDrag (delta);
	}

	/// <summary>
	/// Does nothing here; subclasses override it to react to a plain tap.
	/// </summary>
	protected virtual void LongTouchCtrl_ClickCb ()
	{
	}

	void LongTouchCtrl_LongPressCb ()
	{
		// No popup opens for an empty slot.
		if (_kaizinCardItemUiCtrl._kaizinCardDataCv == null) { return; }

		PopUpUiData popUpUiData = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, 
			_kaizinCardItemUiCtrl._kaizinCardDataCv, null, false, true);
		CvEventMgr.SendActivateQueuedPopUpUiEvent (new CvEventMgr.ActivateQueuedPopUpUiEventArgs (popUpUiData));
	}
}
