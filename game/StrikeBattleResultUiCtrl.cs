/*
 * Popup showing a strike battle's result. ActivateAndUpdateUi takes the popup data, stores its
 * result and fills the labels. On a win it shows the title, a description with the target's name
 * and the DNA code's name, and the DNA code's icon and name; otherwise it shows only the failure
 * title and description and hides the icon. Clicking the popup deactivates it.
 */
using UnityEngine;

public class StrikeBattleResultUiCtrl : PopUpUiCtrl 
{
	public GameObject _titleLb;
	public UITexture _kaizinDnaCodeIconTx;
	public GameObject _kaizinDnaCodeNameLb;
	public GameObject _descLb;
	
	DnaPvpBattleResultDataCv _dnaPvpBattleResultDataCv;

	StrikeBattleResultUiPopUpData _uiData;
	
	void Awake()
	{
		AwakeUi(UiId.PopUpUi_StrikeBattleResultPopUpUi);
	}
	
	public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
	{
		base.ActivateAndUpdateUi(uiData, deactivateCb);
		
		_uiData = uiData as StrikeBattleResultUiPopUpData;
		
		// UpdateData must run before UpdateUi, which reads the stored result.
		UpdateData(_uiData._dnaPvpBattleResultDataCv);
		UpdateUi();
	}
	
	public void UpdateAndActivate(DnaPvpBattleResultDataCv resultDataCv)
	{
		
	}
	
	public void UpdateData(DnaPvpBattleResultDataCv resultDataCv)
	{
		_dnaPvpBattleResultDataCv = resultDataCv;
	}
	
	public void UpdateUi()
	{
		string title = string.Empty;
		string desc = string.Empty;
		string kaizinDnaCodeIconPath = string.Empty;
		string kaizinDnaCodeName = string.Empty;
		
		if(_dnaPvpBattleResultDataCv._battleResult == BattleResultType.Win)
		{
			title = CapDbMgr.GetCap("strike_battle_result_ui_success_title");
			DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(_dnaPvpBattleResultDataCv._dnaCodeDbId);
			string nestedDnaCodeName = CapDbMgr.GetCap(dnaCodeDbData.nameCapId);
			// The description is filled with the target name and then the DNA code's caption name,
			// in that order.
			desc = CapDbMgr.GetCap("strike_battle_result_ui_success_desc", new object[]{
				_dnaPvpBattleResultDataCv._targetName,
				nestedDnaCodeName,
			});
			kaizinDnaCodeIconPath = dnaCodeDbData.iconPath;
			kaizinDnaCodeName = CapDbMgr.GetCap(dnaCodeDbData.nameCapId);
		}
		else
		{
			title = CapDbMgr.GetCap("strike_battle_result_ui_fail_title");
			desc = CapDbMgr.GetCap("strike_battle_result_ui_fail_desc");
		}
		
		_titleLb.GetComponent<UILabel>().text = title;
		_descLb.GetComponent<UILabel>().text = desc;
		
		// The icon shows only when a path was set, so a win whose DNA code has an empty icon path
		// also hides it.
		if(kaizinDnaCodeIconPath != string.Empty)
		{
			NGUITools.SetActive(_kaizinDnaCodeIconTx.gameObject, true);
			SpriteLoader.LoadSprite(_kaizinDnaCodeIconTx, kaizinDnaCodeIconPath, null);
			_kaizinDnaCodeNameLb.GetComponent<UILabel>().text = kaizinDnaCodeName;
		}
		else
		{
			NGUITools.SetActive(_kaizinDnaCodeIconTx.gameObject, false);
		}
	}

	public void HandleClickContinueBt()
	{
		
	}
	
	void OnClick()
	{
		Deactivate();
	}
}
