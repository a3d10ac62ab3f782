/*
 * Fills an asset bar with the gacha ticket count, money, card count and empire points for a parent
 * screen. Init must receive a UserAssetInfoBarUiInitData, whose parent's UiId picks which ticket
 * type and icon ActivateAndUpdateUi shows. The other values are read from the player data each
 * time it is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserAssetInfoBarUiCtrl : UiCtrl
{	
	////////////////////////////////////////////////////////////////////////////////
	// 外部参照変数
	public UILabel _TicketNumberLb;
	public UILabel _EcNumberLb;
	public UILabel _KaizinCountLb;
	public UILabel _MoneyNumLb;
	public List<GameObject> _TicketIcons;

	UserAssetInfoBarUiInitData _uiInitData;

	////////////////////////////////////////////////////////////////////////////////
	// 非公開メソッド
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		_uiInitData = initData as UserAssetInfoBarUiInitData;
	}

	public void ActivateAndUpdateUi()
	{
		Activate();

		// All ticket icons are hidden first, then one is shown by indexing with the GachaType
		// value, so the list order must follow GachaType. Any other parent leaves the count at 0
		// and shows no icon.
		foreach(GameObject go in _TicketIcons)
		{
			NGUITools.SetActive(go, false);
		}

		UiId parentUiCtrlID = _uiInitData._parentUiCtrl.GetUiId ();
		int gachaTickerNum = 0;
		switch (parentUiCtrlID)
		{
		case UiId.Gacha_PremiumGachaUi:
			gachaTickerNum = ClCvCommonInterface.Instance._clCtrl.GetGachaTicket ((int)GachaType.Jouka);
			NGUITools.SetActive (_TicketIcons [(int)GachaType.Jouka], true);
			break;
		case UiId.Gacha_EventGachaUi:
			gachaTickerNum = ClCvCommonInterface.Instance._clCtrl.GetGachaTicket ((int)GachaType.Event);
			NGUITools.SetActive (_TicketIcons [(int)GachaType.Event], true);
			break;
		case UiId.Gacha_KaizinTypeGachaUi:
			gachaTickerNum = ClCvCommonInterface.Instance._clCtrl.GetGachaTicket ((int)GachaType.Type);
			NGUITools.SetActive (_TicketIcons [(int)GachaType.Type], true);
			break;
		}
		_TicketNumberLb.text = gachaTickerNum.ToString();

		// Money and card count come from the player's own top menu data, not from the snapshot
		// stored by TopMenuUiCtrl.
		TopMenuUiDataCv topMenuUiDataCv =
			ClCvCommonInterface.Instance._clCtrl._clientLogic._player.GetTopMenuUiCvData();

		_MoneyNumLb.text = topMenuUiDataCv._userDataCv._money.ToString();

		// 界人カード数
		int curKaizinCardCount = topMenuUiDataCv._curKaizinCardCount;
		int maxKaizinCardCount = ClCvCommonInterface.Instance._clCtrl.GetMaxKaizinCardCount();
		_KaizinCountLb.text = 
			CapDbMgr.GetCap ("string_slash_string_no_space", curKaizinCardCount, maxKaizinCardCount);

		string curEmpirePointNum = 
			ClCvCommonInterface.Instance._clCtrl._clientLogic._player._empirePoint.ToString();
		_EcNumberLb.text = curEmpirePointNum;
	}
}

public class UserAssetInfoBarUiInitData : IUiInitData
{
	public UserAssetInfoBarUiInitData(UiCtrl parentUi)
	{
		_parentUiCtrl = parentUi;
	}

	/// <summary>
	/// Set only by the constructor; its UiId decides which ticket type is shown.
	/// </summary>
	public UiCtrl _parentUiCtrl { get; private set; }
}
