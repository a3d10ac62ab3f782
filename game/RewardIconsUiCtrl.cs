/*
 * Shows one reward as an icon plus its quantity. Init looks up the card, parts card and normal
 * item thumbnail controllers in their prefab slots once and caches them, which UpdateIconUi needs
 * before it runs. Each update first hides all three thumbnails and the generic background and
 * border. It then shows at most one icon: a thumbnail chosen by item category when the reward type
 * refers to a data table, otherwise the background and border with the type's icon loaded.
 */
using static Entity;

/// <summary>
/// 報酬の表示UI
/// </summary>
public class RewardIconsUiCtrl : UiCtrl
{
	/// <summary>
	/// 情報部背景
	/// </summary>
	public UITexture _infoBgTx;
	
	/// <summary>
	/// 枠線
	/// </summary>
	public UISprite _borderSp;
	
	/// <summary>
	/// 値
	/// </summary>
	public UILabel _quantityLb;
	
	public PrefabSlot _KaizinCardThumbUiPs;
	private KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl = null;
	
	public PrefabSlot _PartsCardThumbUiPs;
	private PartsCardThumbUiCtrl _partsCardThumbUiCtrl = null;
	
	public PrefabSlot _NormalItemThumbUiPs;
	private NormalItemThumbUiCtrl _normalItemThumbUiCtrl = null;

    public RewardIconsUiCtrl()
    {

    }

	//===============================
	// 関数
	//===============================
	// 初期化
	public override void Init( IUiInitData initData = null )
	{
		base.Init( initData );
		if( _kaizinCardThumbUiCtrl == null ){
			_kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
		}
		
		if( _partsCardThumbUiCtrl == null ){
			_partsCardThumbUiCtrl = _PartsCardThumbUiPs._go.GetComponent<PartsCardThumbUiCtrl>();
		}
		
		if( _normalItemThumbUiCtrl == null ){
			_normalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();
		}
	}

	//! 報酬のアイコンと数量を表示する
	//!	@param		rewardQuantity		報酬
	//! @return		なし
	public void ActivateAndUpdateUi( RewardQuantity rewardQuantity )
	{
		Activate();
		UpdateIconUi( rewardQuantity );
		// The count label shows cnt as plain text, whichever icon is chosen.
		_quantityLb.text = rewardQuantity.cnt.ToString();
	}
	
	//! 表示を更新
	//!	@param		rewardQuantity		報酬
	//! @return		なし
	private void UpdateIconUi( RewardQuantity rewardQuantity )
	{
		// Hiding everything first keeps a previous reward's icon from staying visible when this
		// slot is reused for a different kind.
		_kaizinCardThumbUiCtrl.Deactivate();
		_partsCardThumbUiCtrl.Deactivate();
		_normalItemThumbUiCtrl.Deactivate();
		NGUITools.SetActive( _infoBgTx.gameObject ,false );
		NGUITools.SetActive( _borderSp.gameObject ,false );
		
		RewardTypeDbData rewardTypeDbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb( rewardQuantity.type );
		if( rewardTypeDbData.isRefDb ){
			int rewardId = rewardQuantity.id;
			// A table-backed type other than Item, or an item whose category is none of the three,
			// leaves all icons hidden and only the quantity shown.
			switch( rewardQuantity.type ){
			case CommonDefine.RewardType.Item: //アイテム
				int rwItemTypeNo = ClientCommonFunc.GetItemCategoryType( rewardId );
				if( rwItemTypeNo == CommonDefine.ItemCategoryType.NormalItem ){
					_normalItemThumbUiCtrl.ActivateAndUpdateUi( rewardId );
				}else if( rwItemTypeNo == CommonDefine.ItemCategoryType.KaizinCard ){
					_kaizinCardThumbUiCtrl.ActivateAndUpdateUi( rewardId );
				}else if( rwItemTypeNo == CommonDefine.ItemCategoryType.PartsCard ){
					_partsCardThumbUiCtrl.ActivateAndUpdateUi( rewardId );
				}
				break;
			}
		}else{
			NGUITools.SetActive( _infoBgTx.gameObject ,true );
			NGUITools.SetActive( _borderSp.gameObject ,true );
			SpriteLoader.LoadSprite( _infoBgTx ,rewardTypeDbData.iconPath );
		}
	}
}
