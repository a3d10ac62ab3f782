/*
 * Plays a loaded sfx as a UI element and reports when it ends. The UpdateAndActivate overloads
 * activate the UI, load the sfx with SfxEventCb as its event handler, fill its GameObject and
 * resource slots and set the state to Start; most of them stop at once when sfx are off in setup.
 * SfxEventCb tracks the latest event and fires the start-next or destroy callback, while OnClick
 * and StopSfx end playback early. Deactivate unloads the container.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SFX名称
/// </summary>
public class SfxUiCtrl : UiCtrl
{
	public SkipType _skipType;   // SfxのSkip方法を指定する

	protected SfxContainer _sfxContainer;
	/// <summary>
	/// Starts as Destroy, so before any load a click under SkipAfterStartNextAniEvent stops at
	/// once; loads set it to Start and SfxEventCb overwrites it.
	/// </summary>
	protected SfxEventType _sfxEventType = SfxEventType.Destroy;

	private GameObject _go;
	/// <summary>
	/// Only replaced when a non-null callback is passed, so an earlier callback survives a load
	/// that passes none; it is cleared after it fires so it runs once.
	/// </summary>
	protected CallbackType _destroyCb;
	protected CallbackType _startNextCb;
	


	/// <summary>
	/// SFXの再生を開始する
	/// </summary>
	/// <param name="destroyCb">Sfx完了時に再生されるコールバック</param>
	public void UpdateAndActivate(string sfxId, CallbackType destroyCb = null)
	{
		this.Activate();

		this._sfxContainer = SfxManager.instance.LoadSfxBySfxId(sfxId, this.SfxEventCb);

		_sfxEventType = SfxEventType.Start;
		
		if (destroyCb != null) {
			this._destroyCb = destroyCb;
		}


		if (ClientViewConst._setupData._sfxOn == false) {
			this.StopSfx();
		}
	}

	public void UpdateAndActivate(string sfxId, string goSlotName, GameObject go, CallbackType destroyCb = null, CallbackType startNextCb = null)
	{
		Activate();

		_go = go;
		_sfxContainer = SfxManager.instance.LoadSfxBySfxId(sfxId, SfxEventCb);

		_sfxContainer.SetGameObjectSlot(goSlotName, _go);
        _sfxEventType = SfxEventType.Start;

        if (destroyCb != null) {
            _destroyCb = destroyCb;
        }
        if (startNextCb != null) {
            _startNextCb = startNextCb;
        }

        if (ClientViewConst._setupData._sfxOn == false) {
            StopSfx();
        }
    }

	public void UpdateAndActivate(string sfxId, List<string> goSlotName, List<GameObject> go, CallbackType destroyCb = null)
	{
		Activate();

		_sfxContainer = SfxManager.instance.LoadSfxBySfxId(sfxId, SfxEventCb);

		// Slots and objects pair by index, so go must hold at least as many items as goSlotName.
		var goCnt = goSlotName.Count;
		for(var i = 0; i < goCnt; ++i) {
			_sfxContainer.SetGameObjectSlot(goSlotName[i], go[i]);
		}

        _sfxEventType = SfxEventType.Start;

        if (destroyCb != null) {
            _destroyCb = destroyCb;
        }

        if (ClientViewConst._setupData._sfxOn == false) {
            StopSfx();
        }
    }

	public void UpdateAndActivate(string sfxId, string goSlotName, int cardSlotCount, List<Material> cardList, GameObject go, CallbackType destroyCb = null)
	{
		Activate();

		_go = go;
		_sfxContainer = SfxManager.instance.LoadSfxBySfxId(sfxId, SfxEventCb);

		_sfxContainer.SetGameObjectSlot(goSlotName, _go);

        // スロットに変身カードを設定
        var cardCount = cardList.Count;
        for (var i = 0; i < cardCount; i++)
        {
            // Slot names are two-digit and one-based: index 0 gives card01, index 9 gives card10.
            var skillSlotName = string.Format("card{0:00}", 1 + i);
            _sfxContainer.SetResourceSlot(skillSlotName, cardList[i]);
        }

        // スロットに無しのカード設定
        var missingCard = Shader.Find("Unlit/Transparent Colored (AlphaClip)");
        // Pads the remaining slots with blank materials; with two cards and five slots, card03 to
        // card05 each get a new material on the clip shader.
        for (var i = cardCount; i < cardSlotCount; i++)
        {
            var slotName = string.Format("card{0:00}", 1 + i);
            _sfxContainer.SetResourceSlot(slotName, new Material(missingCard));
        }

        _sfxEventType = SfxEventType.Start;

        if (destroyCb != null)
        {
            _destroyCb = destroyCb;
        }

        if (ClientViewConst._setupData._sfxOn == false)
        {
            StopSfx();
        }
    }

	public void UpdateAndActivate(string sfxId, string goSlotName, Material baseCardMat, int cardSlotCount, List<Material> cardList, GameObject evolvingCardGo, GameObject evolvedCardGo, CallbackType destroyCb = null)
    {
        Activate();

        _sfxContainer = SfxManager.instance.LoadSfxBySfxId(sfxId, SfxEventCb);

		_sfxContainer.SetGameObjectSlot("card", evolvingCardGo);
		_sfxContainer.SetGameObjectSlot("card1", evolvedCardGo);

        // スロットに変身カードを設定
        var missingCard = Shader.Find("Unlit/Transparent Colored (AlphaClip)");
		// card04 keeps the base card material unless cardList holds four or more entries, which
		// overwrite it in the next loop.
		_sfxContainer.SetResourceSlot("card04", baseCardMat);
        var cardCount = cardList.Count;
        for (var i = 0; i < cardCount; i++)
        {
            var skillSlotName = string.Format("card{0:00}", 1 + i);
            _sfxContainer.SetResourceSlot(skillSlotName, cardList[i]);
        }

        // スロットに無しのカード設定
        for (var i = cardCount; i < cardSlotCount; i++)
        {
            // Index 3 is card04, which already holds baseCardMat; with two cards and six slots,
            // blanks go to card03, card05 and card06.
            if (i == 3) continue;
            var slotName = string.Format("card{0:00}", 1 + i);
            _sfxContainer.SetResourceSlot(slotName, new Material(missingCard));
        }

        _sfxEventType = SfxEventType.Start;

        if (destroyCb != null)
        {
            _destroyCb = destroyCb;
        }

        if (ClientViewConst._setupData._sfxOn == false)
        {
            StopSfx();
        }
    }

    public void UpdateAndActivate(string sfxId, string resourceSlotName, Material mat, CallbackType destroyCb = null)
	{
		Activate();

        _sfxContainer = SfxManager.instance.LoadSfxBySfxId(sfxId, SfxEventCb);

        _sfxContainer.SetResourceSlot(resourceSlotName, mat);

        _sfxEventType = SfxEventType.Start;

        if (destroyCb != null)
		{
			_destroyCb = destroyCb;
		}
    }

	/// <summary>
	/// （UiCtrl）Ui表示の終了
	/// </summary>
	public override void Deactivate()
	{
		// Nulling the field keeps a later call from unloading the same container again.
		if (this._sfxContainer != null)
        {
            SfxManager.instance.UnloadSfx(this._sfxContainer);
            this._sfxContainer = null;
        }

        base.Deactivate();
	}

	/// <summary>
	/// (ClickEventCallback)
	/// Sfxがクリックされた時の処理
	/// UiCtrl.Prefabのコンポーネントで指定する
	/// </summary>
	public void OnClick()
	{
        // A click stops playback when the skip type or the debug setting asks for an immediate
        // skip, or, under SkipAfterStartNextAniEvent, only once the latest event is StartNext or
        // Destroy, so clicks during the Start phase are ignored.
        var skipImmediately = (this._skipType == SkipType.SkipImmediately);
        if (RbDebug._setting._isDebug && RbDebug._setting._SkipSfxImmediately == true) {
            skipImmediately = true;
        }

        var skipAfterStartNextAniEvent = false;
        if (this._skipType == SkipType.SkipAfterStartNextAniEvent) {
            // StartNextが呼ばれたら、SFX再生を終了する
            if ((_sfxEventType == SfxEventType.StartNext) || (_sfxEventType == SfxEventType.Destroy)) {
                skipAfterStartNextAniEvent = true;
            }
        }
        

        if (skipImmediately || skipAfterStartNextAniEvent) {
            this.StopSfx();
        }
	}

	/// <summary>
	/// SfxUiを停止する
	/// </summary>
	public void StopSfx()
	{
		if (_sfxContainer != null) {
			SfxManager.instance.UnloadSfx(_sfxContainer);
			_sfxContainer = null;
		}

		// Sound is stopped and the UI deactivated before the destroy callback runs, and the
		// callback is cleared so it fires only once.
		ClientViewConst._soundMgrCtrl.SfxSoundDestory();

		Deactivate();

		if (this._destroyCb != null) {
			this._destroyCb.Invoke();
			this._destroyCb = null;
		}
	}

	/// <summary>
	/// SFXのイベントが発生した時の処理
	/// </summary>
	protected void SfxEventCb(SfxContainer sfxContainer, SfxEventType sfxEventType, string slotName)
	{
		_sfxEventType = sfxEventType;

		// The start-next callback is one-shot: it is cleared after the first StartNext.
		if (_sfxEventType == SfxEventType.StartNext) {
			if (_startNextCb != null) {
				_startNextCb.Invoke();
				_startNextCb = null;
			}
		}
		else if (_sfxEventType == SfxEventType.Destroy) {
			// Unity's overloaded equality makes this false once the component is destroyed, so
			// Deactivate is skipped then but the destroy callback still runs.
			if (this != null) {
				Deactivate();
			}

			if (_destroyCb != null) {
				_destroyCb.Invoke();
				_destroyCb = null;
			}
		}
	}

    /// <summary>
    /// SFXスロットに設定したガイドプロキシ、進化したカードのガイドプロキシのgameObjext表示色を元に戻す
    /// </summary>
    public void ResetProxiesColor()
    {
        // Needs a loaded sfx; after StopSfx or Deactivate the container is null.
        _sfxContainer.ResetProxiesColor();
    }
}
