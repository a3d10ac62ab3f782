/*
 * Displays the cards and normal items gained in a raid as thumbnail lists. ActivateAndUpdateUi
 * asks each PrefabLoader for game objects into a reused list, fills the first entries from the
 * popup data and deactivates the rest. The close button plays a sound and deactivates the popup.
 */
using System.Collections.Generic;
using static Entity;
/// <summary>
/// レイド時に紅白戦果などで獲得したカードリスト表示UIのコントローラ
/// </summary>
public class RaidRewardPopUpUiCtrl : PopUpUiCtrl
{
	public PrefabLoader _kaizinCardThumbUiPs;
	public PrefabLoader _normalItemThumbUiPs;

	private RaidRewardPopUpUiData _raidRewardPopUpUiData = null;
	/// <summary>
	/// These lists are kept across activations and passed back to GetGoList each time, so objects
	/// from an earlier showing may still be in them. The loops below deactivate any beyond the
	/// current count.
	/// </summary>
	private List<UnityEngine.GameObject> _inventoryKaizinCardThumbUiList = new List<UnityEngine.GameObject>();
	private List<UnityEngine.GameObject> _inventoryNormalItemThumbUiList = new List<UnityEngine.GameObject>();
	
	// 初期化
	public override void Init()
	{
		base.Init();
	}
	
	// ポップアップ表示
	//! @param		uiData					ポップアップデータ
	//! @param		deactivateCb			Unityコールバック
	//! @return		なし
	public override void ActivateAndUpdateUi( PopUpUiData uiData ,CallbackType deactivateCb )
	{
		base.ActivateAndUpdateUi( uiData ,deactivateCb );
		_raidRewardPopUpUiData = uiData as RaidRewardPopUpUiData;

		// 既存のサムネ生成
		_kaizinCardThumbUiPs.GetGoList(_raidRewardPopUpUiData._kaizinCardDataCvList.Count, _inventoryKaizinCardThumbUiList, null);
		
		for( int ii = 0; ii < _inventoryKaizinCardThumbUiList.Count; ii++ ){
			InventoryKaizinCardThumbUiCtrl inventoryKaizinCardThumbUiCtrl = _inventoryKaizinCardThumbUiList[ii].GetComponent< InventoryKaizinCardThumbUiCtrl >();
			
			// Example: with 2 cards and 3 objects in the list, indexes 0 and 1 are filled and
			// index 2 is deactivated.
			if( ii < _raidRewardPopUpUiData._kaizinCardDataCvList.Count ){
				KaizinCardDataCv kaizinCardDataCv = _raidRewardPopUpUiData._kaizinCardDataCvList[ii];
				inventoryKaizinCardThumbUiCtrl.Init();
				inventoryKaizinCardThumbUiCtrl.ActivateAndUpdateUi( kaizinCardDataCv );
			}else{
				inventoryKaizinCardThumbUiCtrl.Deactivate();
			}
		}
		
		// ノーマルアイテムも同じように表示処理
		if( _raidRewardPopUpUiData._normalItemList != null && _raidRewardPopUpUiData._normalItemList.Count > 0 ){
			// Items are fetched only when the list is non-null and non-empty. Each item is turned
			// into NormalItemCvData from its itemId and delta.
			_normalItemThumbUiPs.GetGoList( _raidRewardPopUpUiData._normalItemList.Count , _inventoryNormalItemThumbUiList, null );
			
			for( int ii = 0 ; ii < _inventoryNormalItemThumbUiList.Count ; ii++ ){
				InventoryNormalItemThumbUiCtrl inventoryNormalItemThumbUiCtrl = _inventoryNormalItemThumbUiList[ii].GetComponent< InventoryNormalItemThumbUiCtrl >();
				
				if( ii < _raidRewardPopUpUiData._normalItemList.Count ){
					NormalItemCvData normalItemCvData = new NormalItemCvData( _raidRewardPopUpUiData._normalItemList[ii].itemId ,_raidRewardPopUpUiData._normalItemList[ii].delta );
					inventoryNormalItemThumbUiCtrl.Init();
					inventoryNormalItemThumbUiCtrl.ActivateAndUpdateUi( normalItemCvData );
					// After the update, the info part is hidden and the count label is forced
					// visible.
					inventoryNormalItemThumbUiCtrl.DeactivateInfoUi();
					NGUITools.SetActive( inventoryNormalItemThumbUiCtrl._countLb.gameObject, true );
				}else {
					inventoryNormalItemThumbUiCtrl.Deactivate();
				}
			}
		}else{
			// A null or empty item list fetches nothing and deactivates every item thumbnail left
			// from earlier.
			for( int ii = 0 ; ii < _inventoryNormalItemThumbUiList.Count ; ii++ ){
				_inventoryNormalItemThumbUiList[ii].GetComponent< InventoryNormalItemThumbUiCtrl >().Deactivate();
			}
		}
	}
	
	//! 閉じるボタン
	//!	@param		none
	//! @return		なし
	public void HandleClickCloseBt()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay( "system_button" );		
		Deactivate();
	}
	
	
	//======================================
	// デバッグ
	//======================================
	// デバッグ用の初期化処理
	protected override void InitForTest()
	{
		base.InitForTest();

		List<KaizinCardDataCv> kaizinCardDataCvList = new List<KaizinCardDataCv>();

		Init();
		// The test setup passes an empty card list and a null item list, which runs the branch
		// that hides all item thumbnails.
		ActivateAndUpdateUi( new RaidRewardPopUpUiData(kaizinCardDataCvList ,null), null );
	}
}
