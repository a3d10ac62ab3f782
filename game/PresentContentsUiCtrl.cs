/*
 * Shows one gift slot: the reward thumbnail or icon, name, count, local receive time and a
 * description. ActivateAndUpdateUi stores the gift and an accept callback. ClickAcceptBtCb checks
 * inventory space or the point cap for the first reward, sends the accept request, shows a
 * received message on success and then hands every response to the stored callback. Init must run
 * before the other methods, because it caches the five thumbnail controllers that
 * UpdateIconAndNameUi switches.
 */
using UnityEngine;
using static CommonDefine;

public class PresentContentsUiCtrl : UiCtrl
{	
	public UILabel _titleLb;
	public UILabel _dateLb;
	public UILabel _descLb;
	public UITexture _infoBgTx;
	public UILabel _quantityLb;
	public GameObject _ownedUiCtrl;

	public PrefabSlot _KaizinCardThumbUiPs;
	private KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl;
	public PrefabSlot _PartsCardThumbUiPs;
	private PartsCardThumbUiCtrl _partsCardThumbUiCtrl;
	public PrefabSlot _NormalItemThumbUiPs;
	private NormalItemThumbUiCtrl _normalItemThumbUiCtrl;
	public PrefabSlot _CostumeThumbUiPs;
	private CostumeThumbUiCtrl _costumeThumbUiCtrl;
	public PrefabSlot _AgitThumbUiPs;
	private AgitThumbUiCtrl _agitThumbUiCtrl;

	/// <summary>
	/// Both fields are set by ActivateAndUpdateUi and read by ClickAcceptBtCb, so accepting depends
	/// on a prior activation.
	/// </summary>
	private GiftCvData _giftCvData;
	private PresentAcceptCb _clickCb;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		// Each thumbnail controller is fetched from its prefab slot only once; the null checks let
		// the list call Init on every redraw without fetching again.
		if(_kaizinCardThumbUiCtrl == null)
		{
			_kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
		}
		if(_partsCardThumbUiCtrl == null)
		{
			_partsCardThumbUiCtrl = _PartsCardThumbUiPs._go.GetComponent<PartsCardThumbUiCtrl>();
		}
		if(_normalItemThumbUiCtrl == null)
		{
			_normalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();
		}
		if(_costumeThumbUiCtrl == null)
		{
			_costumeThumbUiCtrl = _CostumeThumbUiPs._go.GetComponent<CostumeThumbUiCtrl>();
		}
		if(_agitThumbUiCtrl == null)
		{
			_agitThumbUiCtrl = _AgitThumbUiPs._go.GetComponent<AgitThumbUiCtrl>();
		}
	}

	/// <summary>
	/// Needs at least one entry in giftCvData._rewards; only the first entry is shown.
	/// </summary>
	public void ActivateAndUpdateUi(GiftCvData giftCvData, PresentAcceptCb clickCb)
	{
		Activate();

		_clickCb = clickCb;
		_giftCvData = giftCvData;
		
		// 고정 1개
		RewardQuantityCvData rewardQuantity = giftCvData._rewards[0];

		// The server timestamp becomes a DateTime, is shifted to the device's local time, and is
		// printed with the default ToString format.
		System.DateTime convertedDate = CommonFunc.ConvertServerTimeStampToDateTime(giftCvData._time);
		convertedDate = convertedDate.ToLocalTime();
		string rewardName = string.Empty;

		// Also hides every thumbnail before showing the one that fits, and fills rewardName for
		// the title.
		UpdateIconAndNameUi(rewardQuantity, ref rewardName);

		_quantityLb.text = rewardQuantity._cnt.ToString();
		_dateLb.text = convertedDate.ToString();
		_titleLb.text = rewardName;
		_descLb.text = string.Empty; //기본으로 비워두기

		// msg 없는 경우에 대한 예외처리
		if(giftCvData._type != GiftType.InventoryFull)
		{
			// Gifts that are not inventory-full use the server message as it is; an empty message
			// still falls through to the default below.
			_descLb.text = giftCvData._msg;
		}
		else
		{
			// For other reward types an inventory-full gift keeps an empty label and gets the
			// default message below.
			if(rewardQuantity._type == 1 || rewardQuantity._type == 2)
			{
				_descLb.text = CapDbMgr.GetCap("inventoryfull_giftbox");
			}
		}

		// 메시지가 설정 안되어서 비어있는 경우 클라에서 기본 메시지 셋팅한다.
		if(_descLb.text == string.Empty)
		{
			SetDefaultGiftDesc(giftCvData._type);
		}
	}

	/// <summary>
	/// Maps the gift type to a caption key and always overwrites the label, clearing it when no
	/// case matches.
	/// </summary>
	private void SetDefaultGiftDesc(int giftType)
	{
		// A gift type with no case leaves the label empty.
		string capMsg = string.Empty;

		switch(giftType)
		{
		case GiftType.General: capMsg = CapDbMgr.GetCap("gift_default_msg_general"); break;
			case GiftType.DailyReward: capMsg = CapDbMgr.GetCap("gift_default_msg_dailyReward"); break;
			case GiftType.AttendPntReward: capMsg = CapDbMgr.GetCap("gift_default_msg_attendPntReward"); break;
			case GiftType.InvitorReward: capMsg = CapDbMgr.GetCap("gift_default_msg_invitorReward"); break;
			case GiftType.InviteeReward: capMsg = CapDbMgr.GetCap("gift_default_msg_inviteeReward"); break;
			case GiftType.InventoryFull: capMsg = CapDbMgr.GetCap("gift_default_msg_inventoryFull"); break;
			case GiftType.EventReward: capMsg = CapDbMgr.GetCap("gift_default_msg_eventReward"); break;
			case GiftType.CollectionReward: capMsg = CapDbMgr.GetCap("gift_default_msg_collectionReward"); break;
			case GiftType.ShortTermAttendReward: capMsg = CapDbMgr.GetCap("gift_default_msg_ShortTermAttendReward"); break;
			case GiftType.RetentionReward: capMsg = CapDbMgr.GetCap("gift_default_msg_RetentionReward"); break;
			case GiftType.DailyAttendReward: capMsg = CapDbMgr.GetCap("gift_default_msg_DailyAttendReward"); break;
			case GiftType.DailyQuestReward: capMsg = CapDbMgr.GetCap("gift_default_msg_DailyQuestReward"); break;
			case GiftType.CombackRetentionReward: capMsg = CapDbMgr.GetCap("gift_default_msg_CombackRetentionReward"); break;
			case GiftType.PackageBuy: capMsg = CapDbMgr.GetCap("gift_default_msg_PackageBuy"); break;
			case GiftType.AchievementReward: capMsg = CapDbMgr.GetCap("gift_default_msg_AchievementReward"); break;
		}

		_descLb.text = capMsg;
	}

	/// <summary>
	/// Hides all five thumbnails and the plain icon, then shows one. When the reward type's table
	/// row has isRefDb set, the reward id is looked up in the item, costume or agit table for the
	/// thumbnail and name. Otherwise the reward type's own name and icon path are used. name is
	/// assigned only on a matched branch, so callers start it as an empty string.
	/// </summary>
	private void UpdateIconAndNameUi(RewardQuantityCvData rewardQuantity, ref string name)
	{
		_kaizinCardThumbUiCtrl.Deactivate();
		_partsCardThumbUiCtrl.Deactivate();
		_normalItemThumbUiCtrl.Deactivate();
		_agitThumbUiCtrl.Deactivate();
		_costumeThumbUiCtrl.Deactivate();
		NGUITools.SetActive(_infoBgTx.gameObject, false);

		RewardTypeDbData rewardTypeDbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb(rewardQuantity._type);
		if(rewardTypeDbData.isRefDb == true)
		{
			// For referenced rewards, _id is the key into the per-type table.
			int rewardRefType = rewardQuantity._id;
			switch(rewardQuantity._type)
			{
			case CommonDefine.RewardType.Item :
				// The item category decides which of the three item thumbnails and name tables is
				// used.
				int itemCategoryType = ClientCommonFunc.GetItemCategoryType(rewardRefType);
				if(itemCategoryType == ItemCategoryType.NormalItem)
				{
					NormalItemDbData itemDataDb = NormalItemDbMgr.Instance.GetNormalItemDbData(rewardRefType);
					_normalItemThumbUiCtrl.ActivateAndUpdateUi(rewardRefType);
					name = CapDbMgr.GetCap(itemDataDb.nameCapId);;
				}
				else if(itemCategoryType == ItemCategoryType.KaizinCard)
				{
					KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(rewardRefType);
					_kaizinCardThumbUiCtrl.ActivateAndUpdateUi(rewardRefType);
					name = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
				}
				else if(itemCategoryType == ItemCategoryType.PartsCard)
				{
					PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(rewardRefType);
					_partsCardThumbUiCtrl.ActivateAndUpdateUi(rewardRefType);
					name = CapDbMgr.GetCap(partsCardDataDb.nameCapId);
				}
				else
				{
					
				}
				break;
			case CommonDefine.RewardType.Costume :
				// Costume lookup and thumbnail need the leader id as well as the costume id.
				CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(rewardRefType, rewardQuantity._leaderId);
				_costumeThumbUiCtrl.ActivateAndUpdateUi(rewardRefType, rewardQuantity._leaderId);
				name = CapDbMgr.GetCap(costumeDbData.nameCapId);
				break;
			case CommonDefine.RewardType.Agit :
				AgitDbData agitDbData = AgitDbMgr.Instance.GetAgitDataDb(rewardRefType);
				_agitThumbUiCtrl.ActivateAndUpdateUi(rewardRefType);
				name = CapDbMgr.GetCap(agitDbData.nameCapId);
				break;
			}
		}
		else
		{
			// Rewards without a referenced table show a generic icon loaded into _infoBgTx instead
			// of a thumbnail.
			name = CapDbMgr.GetCap(rewardTypeDbData.nameCapId);
			NGUITools.SetActive(_infoBgTx.gameObject, true);
			SpriteLoader.LoadSprite(_infoBgTx, rewardTypeDbData.iconPath, null);
		}
	}

	/// <summary>
	/// Checks run locally on the first reward only; a failed check shows a message and returns
	/// without sending any request.
	/// </summary>
	public void ClickAcceptBtCb()
	{
		RewardQuantityCvData rewardQuantity = _giftCvData._rewards[0];
		if(rewardQuantity._type == CommonDefine.RewardType.Item)
		{
			// Integer division keeps only the leading digits of the id as its category; for
			// example 30001234 / 10000000 = 3, which is then compared with the category constants.
			int rewardRefType = rewardQuantity._id / 10000000;
			if(rewardRefType == ItemCategoryType.KaizinCard)
			{
				if(ClCvCommonInterface.Instance._clCtrl.CanAddKaizinCardToInventory() == false)
				{
					string itemList = CapDbMgr.GetCap("not_enough_kaizin_card_slot");
					PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, itemList, null, MsgPopUpUiType.CloseByTouch);
					CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
					return;
				}
			}
			else if(rewardRefType == ItemCategoryType.PartsCard)
			{
				if(ClCvCommonInterface.Instance._clCtrl.CanAddPartsCardToInventory() == false)
				{
					string itemList = CapDbMgr.GetCap("not_enough_parts_card_slot");
					PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, itemList, null, MsgPopUpUiType.CloseByTouch);
					CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
					return;
				}
			}
		}
		else if(rewardQuantity._type == CommonDefine.RewardType.ConspiracyPnt)
		{
			// 결속 포인트는 최대치를 넘지 않을 때 받을 수 있다.
			int curConspiracyPoint = ClCvCommonInterface.Instance._clCtrl.GetConspiracyPoint();
			int maxConspiracyPoint = ClCvCommonInterface.Instance._clCtrl.GetMaxConspiracyPoint();

			// The reward is blocked only when it would push the total past the maximum; for
			// example current 90 and max 100 allow a reward of 10 (total 100) but block a reward
			// of 20 (total 110).
			if(rewardQuantity._cnt + curConspiracyPoint > maxConspiracyPoint)
			{
				string capMsg = CapDbMgr.GetCap("exceeds_max_ally_point");
				PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, capMsg, null, MsgPopUpUiType.CloseByTouch);
				CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
				return;
			}
		}

		// The request names the gift by its id; the response is handled in the callback.
		ClCvEventMgr.SendReqAcceptGiftEvent(new ClCvEventMgr.ReqAcceptGiftEventArgs(_giftCvData._id),
		(eventArgs) => {
			ClCvEventMgr.ResAcceptGiftEventArgs resAcceptGiftEventArgs = eventArgs as ClCvEventMgr.ResAcceptGiftEventArgs;
			// Success means a null _errors; the name is rebuilt through UpdateIconAndNameUi, which
			// also redraws the icons, to fill the received message.
			if(resAcceptGiftEventArgs._errors == null)
			{
				string name = string.Empty;
				UpdateIconAndNameUi(rewardQuantity, ref name);

				string itemList = CapDbMgr.GetCap("receive_item", name);
				PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, itemList, null, MsgPopUpUiType.CloseByTouch);
				CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
			}
			// Runs on success and on error alike, so the owning list can drop removed gifts and
			// report errors.
			_clickCb(resAcceptGiftEventArgs);
		});
	}
}
