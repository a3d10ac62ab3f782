/*
 * Shows the cards of a multi-card result in preset card slots and attaches one loaded effect to
 * each slot. UpdateUi fills _cardCopy in list order. TotalOnShotSfx or Delay loads the effects
 * using the shared _sfxCount cursor. Deactivate and TotalUnLoadSfx unload every slot.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 連続プレミアム確認ダイアログUIコントローラ.
/// </summary>
public class SerialPremiumVerifyUiCtrl : UiCtrl
{
	public KaizinCardFullMiniUiCtrl[] _cardCopy;
	public UITexture _bgTexture;
	private int _sfxCount = 0;

	/// <summary>
	/// The effect loops walk all 11 slots and index _cardCopy with the same index, so _cardCopy
	/// needs at least 11 entries.
	/// </summary>
	private SfxContainer[] gachaCard = new SfxContainer[11]; // ガシャカード配置

	/// <summary>
	/// Activate this instance.
	/// </summary>
	public override void Activate ()
	{
		base.Activate ();
	}

	/// <summary>
	/// インスタンスを非アクティブ化する
	/// </summary>
	public override void Deactivate ()
	{
		base.Deactivate ();

		for (int i = 0; i < gachaCard.Length; i++) {
			SfxManager.instance.UnloadSfx (gachaCard [i]);
		}
	}

	/// <summary>
	/// 表示を更新.
	/// </summary>
	/// <param name="kaizinCardDataCv">Card data list.</param>
	public void UpdateUi(List<KaizinCardDataCv> kaizinCardDataCv)
	{
		// Indexes _cardCopy by list position, so the list must not be longer than _cardCopy.
		for(int i = 0; i < kaizinCardDataCv.Count; i++)
		{
			_cardCopy[i].ActivateAndUpdateUi (kaizinCardDataCv [i]);
		}
	}

	/// <summary>
	/// 表示を更新してアクティブ化.
	/// </summary>
	/// <param name="kaizinCardDataCv">Card data list.</param>
	public void UpdateAndActivate(List<KaizinCardDataCv> kaizinCardDataCv)
	{
		UpdateUi(kaizinCardDataCv);
		Activate();
	}

	/// <summary>
	/// Handles the close button.
	/// </summary>
	public void HandleCloseBtn()
	{
		// The completion event is sent before the dialog deactivates and unloads its effects.
		CvEventMgr.SendSerialPremiumVerifyCompleteEvent (null);
		Deactivate ();
	}

	public void SfxStart()
	{
		// カードの枚数が複数回数分全て呼び出して番号を1つずつずらす
		TotalOnShotSfx();
	}

	/// <summary>
	/// delay再生、カードの枚数が複数回数の場合、
	/// GachaDecidedUiCtrlから呼ばれたときから毎フレーム呼び出し
	/// カードの排出ごとに番号を1つずつずらして最後に呼び出す
	/// 戦闘、侵略等の、一度呼び出したらスルーしたいときはTotalOnShotSfx
	/// </summary>
	IEnumerator Delay()
	{
		// Each run loads one slot, waits a frame, advances the cursor and starts a fresh Delay.
		// Once past the last slot, the cursor returns to 0.
		if (_sfxCount > gachaCard.Length - 1) 
		{
			_sfxCount = 0;
			StopCoroutine ("Delay");
		} 
		else 
		{
			gachaCard [_sfxCount] = SfxManager.instance.LoadSfxBySfxId ("PlotConsecutivelyGachaCard");
			gachaCard [_sfxCount].SetPosition (_cardCopy[_sfxCount].transform.position.x, _cardCopy[_sfxCount].transform.position.y);
			gachaCard [_sfxCount].SetGameObjectSlot ("card", _cardCopy[_sfxCount].gameObject);
			yield return null;
			_sfxCount++;

			StartCoroutine (Delay ());
		}
	}

	/// <summary>
	/// GachaDecidedUiCtrlから呼ばれたときから繰り返しloop再生、カードの排出ごとに上書き
	/// </summary>
	void TotalOnShotSfx()
	{
		while (_sfxCount < gachaCard.Length) 
		{
			gachaCard [_sfxCount] = SfxManager.instance.LoadSfxBySfxId ("PlotConsecutivelyGachaCard");
			gachaCard [_sfxCount].SetPosition (_cardCopy[_sfxCount].transform.position.x, _cardCopy[_sfxCount].transform.position.y);
			gachaCard [_sfxCount].SetGameObjectSlot ("card", _cardCopy[_sfxCount].gameObject);
			_sfxCount++;
		}
		// All slots load within one call, and resetting the cursor lets a later call load them
		// again.
		_sfxCount = 0;
	}

	public void TotalUnLoadSfx()
	{
		for (int i = 0; i < gachaCard.Length; i++) {
			SfxManager.instance.UnloadSfx (gachaCard [i]);
		}
	}
}
