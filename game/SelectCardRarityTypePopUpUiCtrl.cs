/*
 * Lets the player tick rarity checkboxes and a calorie option, remembered per convenience mode
 * through SaveMgr. Activation loads the saved selection for the mode in the popup data and applies
 * it to the checkboxes. OK writes the current checkbox states back, saves to disk, runs the data's
 * callback and closes. Close leaves without saving.
 */
using System.Collections.Generic;

public class SelectCardRarityTypePopUpUiCtrl : PopUpUiCtrl
{
	public List<SelectRarityBtCtrl> _SelectRarityBtCtrlList;
	
	public UICheckbox _SelectCalorieBt;
	
	private SelectCardRarityTypePopUpUiData _uiData;
	
	private SelectCardRarityTypeSaveData _selectCardRarityTypeSaveData;
	
	public SelectCardRarityTypePopUpUiCtrl()
	{
	}
	
	//! ポップアップ表示
	//!	@param		uiData				ポップアップデータ
	//! @param		deactivateCb		Unityコールバック
	//! @return		なし
	public override void ActivateAndUpdateUi( PopUpUiData uiData ,CallbackType deactivateCb )
	{
		base.ActivateAndUpdateUi( uiData ,deactivateCb );
		_uiData = uiData as SelectCardRarityTypePopUpUiData;
		LoadSelectCardRarityTypeSaveData();
		UpdateUi();
	}

	public void UpdateUi()
	{
		UpdateSaveData();
	}

	private void UpdateSaveData()
	{
		if( _selectCardRarityTypeSaveData != null ){
			int rarityListCount = _selectCardRarityTypeSaveData._rarityTypeList.Count;
			int rarityBtCount = _SelectRarityBtCtrlList.Count;
			// Saved entries are applied by position, not by their rarity type, and only when their
			// count equals the button count. For example, 4 saved entries against 5 buttons clear
			// every box, as does having no saved data.
			if( rarityListCount == rarityBtCount ){
				for( int ii = 0; ii < rarityBtCount; ii++ ){
					_SelectRarityBtCtrlList[ii].isChecked = _selectCardRarityTypeSaveData._rarityTypeList[ii]._isChecked;
				}
				
				_SelectCalorieBt.isChecked = _selectCardRarityTypeSaveData._importCalorie;
			}
			else{
				ClearRarityList();
			}
		}
		else{
			ClearRarityList();
		}
	}

	private void SaveDataSelectCardRarityType()
	{
		SelectCardRarityTypeSaveData selectCardRarityTypeData = new SelectCardRarityTypeSaveData();
		selectCardRarityTypeData._rarityTypeList = new List< RarityTypeAndChecked >();
		selectCardRarityTypeData._importCalorie = false;
		
		int rarityBtCount = _SelectRarityBtCtrlList.Count;
		// Entries are written in button order so that loading can match them back by index.
		for( int ii = 0; ii < rarityBtCount; ii++){
			RarityType rarityType = _SelectRarityBtCtrlList[ii]._RarityType;
			bool isChecked = _SelectRarityBtCtrlList[ii].isChecked;
			RarityTypeAndChecked rarityTypeAndChecked = new RarityTypeAndChecked();
			rarityTypeAndChecked._rarityType = rarityType;
			rarityTypeAndChecked._isChecked = isChecked;
			selectCardRarityTypeData._rarityTypeList.Add( rarityTypeAndChecked );
		}

		selectCardRarityTypeData._importCalorie = _SelectCalorieBt.isChecked;

		// The mode's old record is cleared before the new one is saved, and SaveToDisk then
		// persists the result.
		SaveMgr.ClearSelectCardRarityType( _uiData._userConvenienceMode );
		SaveMgr.SaveSelectCardRarityType( selectCardRarityTypeData, _uiData._userConvenienceMode );
		SaveMgr.SaveToDisk();
	}

	private void LoadSelectCardRarityTypeSaveData()
	{
		_selectCardRarityTypeSaveData = SaveMgr.LoadSelectCardRarityType( _uiData._userConvenienceMode );
	}

	private void ClearRarityList()
	{
		foreach(SelectRarityBtCtrl selectRarityBtCtrl in _SelectRarityBtCtrlList){
			selectRarityBtCtrl.isChecked = false;
		}
		_SelectCalorieBt.isChecked = false;
	}
	
	// Ui消去
	public override void Deactivate()
	{
		base.Deactivate();
	}
	
	//! レアリティ選択メニュー
	//! @param		rarityType		レアリティ
	//! @param		enable			選択状態
	//! @return		なし
	public void HandleClickMenuBtEvent( RarityType rarityType, bool enable )
	{
	}
	
	//! 輸入熱量チェック
	//! @param		isCheck		チェック状態
	//! @return		なし
	public void HandleClickCalorieImportBt( bool isCheck ){
	
	}
	
	//! 閉じるボタンをクリックした時のイベント
	//!	@param		none
	//! @return		なし
	public void HandleClickCloseBtEvent()
	{
		Deactivate();
	}
	
	//! OKボタンをタップ
	//!	@param		none
	//! @return		なし
	public void HandleClickOkBtEvent()
	{
		SaveDataSelectCardRarityType();
		
		// Saving comes before the callback, so the new selection is already stored when it runs. A
		// null callback would throw here and leave the popup open.
		_uiData._selectCardRarityTypeOkCallback();
		
		Deactivate();
	}
	
}
