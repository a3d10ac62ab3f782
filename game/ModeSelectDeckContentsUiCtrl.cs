/*
 * Draws one page of the deck picker: the deck's name and up to three card thumbnails, each with
 * level and cost widgets. The list control passes in the page's index and deck data. Init must run
 * first so the thumbnail controls are fetched from their prefab slots. Clicks do nothing, and
 * drags and presses are dropped while a scene event waits on a UI-indicate end condition.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModeSelectDeckContentsUiCtrl : HorizontalSwipingUiCtrl
{
	public UILabel _DeckNameLb;
	public PrefabSlot[] _KaizinCardThumbUiPsList;
	public List<CostUiCtrl> _CostUiCtrlList;
	public List<LvUiCtrl> _LvUiCtrlList;
	
	/// <summary>
	/// Three entries; UpdateUi walks all three, so Init must fill each from a prefab slot.
	/// </summary>
	private KaizinCardThumbUiCtrl[] _KaizinCardThumbUiCtrlList = new KaizinCardThumbUiCtrl[3];
	private DeckCvData _deckCvData;
	
	
	#region Init & Reset & Uninit

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		for (int idx = 0; idx < _KaizinCardThumbUiPsList.Length; ++idx)
		{
			PrefabSlot kaizinCardThumbUiPs = _KaizinCardThumbUiPsList[idx];
			
			_KaizinCardThumbUiCtrlList[idx] = kaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
			_KaizinCardThumbUiCtrlList[idx].Init();
		}
	}

	#endregion
	
	
	#region ActivateAndUpdateUi & UpdateUi

	public void ActivateAndUpdateUi(ModeSelectDeckListCtrl modeSelectDeckListCtrl, int idx, DeckCvData cvData)
	{	
		// Registers the owning list and this page's position before Activate runs.
		_horizontalSwipingUiListCtrl = modeSelectDeckListCtrl;
		_uiIndex = idx;
		_deckCvData = cvData;
		
    	Activate();
		
		// Ui
		UpdateUi(_deckCvData);
	}
	
	public void UpdateUi(DeckCvData deckCvData)
	{
		// Deck index 0 shows the captioned default-deck name instead of the stored name.
		if (deckCvData._deckIndex == 0)
		{
			_DeckNameLb.text = CapDbMgr.GetCap("default_deck");
		}
		else
		{
  			_DeckNameLb.text = deckCvData._deckName;                         
		}
		
		for (int idx = 0; idx < _KaizinCardThumbUiCtrlList.Length; ++idx)
		{
			KaizinCardThumbUiCtrl kaizinCardThumbUiCtrl = _KaizinCardThumbUiCtrlList[idx].GetComponent<KaizinCardThumbUiCtrl>();
			
			// Slots past the deck's card count are hidden, together with their level and cost UIs.
			if (idx < deckCvData._kaizinCardDataCvList.Count)
			{
				// Data
				KaizinCardDataCv kaizinCardData = deckCvData._kaizinCardDataCvList[idx];
				kaizinCardData._isEquipped = false;
                kaizinCardData._isLinkedByDeck = false;             
				
				// Ui
   				kaizinCardThumbUiCtrl.ActivateAndUpdateUi(kaizinCardData);
   				_LvUiCtrlList[idx].ActivateAndUpdateUi(kaizinCardData.GetLv());
   				_CostUiCtrlList[idx].ActivateAndUpdateUi(kaizinCardData._cost);
			}
			else
			{
				// Ui
				kaizinCardThumbUiCtrl.Deactivate();
				_LvUiCtrlList[idx].gameObject.SetActive(false);
				_CostUiCtrlList[idx].gameObject.SetActive(false);
			}
		}
	}

	#endregion ActivateAndUpdateUi & UpdateUi

	
	#region Click EventHandler
	public override void HandleClick()
	{
		// 아무것도 하지 않는다.
	}
	#endregion
	
	

	#region Drag & Press

	protected override void OnDrag(Vector2 delta)
    {
    	var sceneEventUiCtrl = GetSceneEventUiCtrl();
		// Blocked only when a scene event is running and waiting on a UI-indicate end condition;
		// otherwise the base handling runs.
		if (sceneEventUiCtrl.IsDoingSceneEvent() == true && sceneEventUiCtrl._cmdExecuteUiCtrl._isWaitCmdEndCondition_UiIndicate == true)
		{
			return;
		}

		base.OnDrag(delta);
    }
   	
   	protected override void OnPress(bool isDown)
   	{
    	var sceneEventUiCtrl = GetSceneEventUiCtrl();
		if (sceneEventUiCtrl.IsDoingSceneEvent() == true && sceneEventUiCtrl._cmdExecuteUiCtrl._isWaitCmdEndCondition_UiIndicate == true)
		{
			return;
		}

		base.OnPress(isDown);
   	}
   	#endregion
}
