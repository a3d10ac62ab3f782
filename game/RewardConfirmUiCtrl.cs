/// <summary>
/// 報酬獲得確認UI
/// </summary>
public class RewardConfirmUiCtrl : PopUpUiCtrl
{
	//===============================
	// メンバ変数
	//===============================
	/// <summary>
	/// タイトルラベル
	/// </summary>
	public UILabel _TitleLb;
	
	/// <summary>
	/// 確定ボダン
	/// </summary>
	public SimpleButtonCtrl _confirmBt;

	/// <summary>
	/// 報酬名
	/// </summary>
	public UILabel _rewardNameLb;

	public PrefabSlot _RewardIconsUiPs;
	/// <summary>
	/// Cached on the first Init and reused; the null check stops later Init calls from fetching and
	/// initialising it again.
	/// </summary>
	private RewardIconsUiCtrl _rewardIconsUiCtrl = null;
	
	//===============================
	// MonoBehaviour関数
	//===============================
	// Use this for initialization
	private void Awake()
	{
		//親クラスのAwake
		base.AwakeUi(UiId.PopUpUi_RewardConfirmUi);
	}
	
	//===============================
	// 関数
	//===============================
	// 初期化
	public override void Init()
	{
		base.Init();

		if( _rewardIconsUiCtrl == null ){
			_rewardIconsUiCtrl = _RewardIconsUiPs._go.GetComponent<RewardIconsUiCtrl>();
			_rewardIconsUiCtrl.Init();
		}
	}
	
	/// <summary>
	/// アクティベートしてデータを更新する
	/// </summary>
	public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
	{
		base.ActivateAndUpdateUi(uiData, deactivateCb );
		
		// The data must be a RewardConfirmPopUpUiData; any other type makes the cast null and the
		// switch below throw.
		RewardConfirmPopUpUiData dleaUiData = uiData as RewardConfirmPopUpUiData;

		string capId = null;
		// Only the two listed popup types get a title caption key; any other type passes null to
		// GetCap.
		switch( dleaUiData._popUiType ){
		case RewardConfirmPopUpType.EventPointReward: capId = "aquired_ranking_point_reward"; break;
		case RewardConfirmPopUpType.BattleMissionReward: capId = "battle_mission_reward_title"; break;
		default: break;
		}
		_TitleLb.text = CapDbMgr.GetCap( capId );
		

		// When the reward type refers to a data table, the name comes from the normal item, card
		// or parts table, chosen by the item category of the id. Only the Item type is handled, so
		// other table-backed types leave the name null. Otherwise the reward type's own caption is
		// used.
		RewardTypeDbData rewardTypeDbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb( dleaUiData._rwQuantity.type );
		string rewardName = null;
		if( rewardTypeDbData.isRefDb ){
			int rewardId = dleaUiData._rwQuantity.id;
			switch( dleaUiData._rwQuantity.type ){
			case CommonDefine.RewardType.Item: //アイテム
				int rwItemTypeNo = ClientCommonFunc.GetItemCategoryType( rewardId );
				if( rwItemTypeNo == CommonDefine.ItemCategoryType.NormalItem ){
					NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData( rewardId );
					rewardName = CapDbMgr.GetCap( normalItemDbData.nameCapId );
				}else if( rwItemTypeNo == CommonDefine.ItemCategoryType.KaizinCard ){
					KaizinCardDbData kzCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( rewardId );
					rewardName = CapDbMgr.GetCap( kzCardDbData.nameCapId );
				}else if( rwItemTypeNo == CommonDefine.ItemCategoryType.PartsCard ){
					PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb( rewardId );
					rewardName = CapDbMgr.GetCap( partsCardDataDb.nameCapId );
				}
				break;
			}
		}else{
			rewardName = CapDbMgr.GetCap( rewardTypeDbData.nameCapId );
		}

		_rewardIconsUiCtrl.ActivateAndUpdateUi( dleaUiData._rwQuantity );
		// The name and the owned-count caption built from cnt are joined with no separator; a null
		// name formats as empty text.
		_rewardNameLb.text = string.Format( "{0}{1}"  ,rewardName ,CapDbMgr.GetCap( "owned_count_x" ,dleaUiData._rwQuantity.cnt ) );
	}
	
	/// <summary>
	/// ポップアップの汎用OK・Cancel・Yes・Noボタンの押下時の動作を定義する
	/// </summary>
	public override void DefaultButtonHandler(UiCtrl sender)
	{
		// Only the confirm button is handled; other senders are ignored.
		if (sender.Equals(_confirmBt)) {
			Deactivate();
		}
	}

	// Ui消去
	public override void Deactivate()
	{
		base.Deactivate();
	}
}
