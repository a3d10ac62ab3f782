/*
 * Handles the view's inventory requests: listing normal items, selling, locking, expanding the
 * inventory and breaking items down. Selling, expanding and breaking down post to the server, and
 * their response callbacks update the client managers and player state before sending the matching
 * response event. Listing and locking answer at once from the local managers. After kaizin cards
 * change, the kaizin lab scene is asked to rebuild its card list; after parts cards are sold, the
 * parts card scene is asked too.
 */
using System;
using System.Collections.Generic;
using static Entity;

// インベントリシーンクラス.
public class InventoryScene : Scene
{
	// コンストラクタ.
	// clientLogic		:クライアントロジック.
	public InventoryScene(ClientLogic clientLogic) : base(clientLogic, SceneId.InventoryScene) {}
	
	// 初期化.
	public override void Init()
	{
		base.Init();
	}
	
	// 処理の登録.
	public override void InitHandler()
	{
		base.InitHandler();
		
		// All five handlers are assigned only here, so InitHandler has to run before any of these
		// request events arrive.
		ClCvEventMgr.HandleReqNormalItemListEvent	= new EventHandlerWithArgs(HandleReqNormalItemListEvent);	// 通常品アイテムリクエストハンドラ.
		ClCvEventMgr.HandleSellItemEvent			= new EventHandlerWithArgs(HandleSellItemEvent);			// 売却イベントハンドラ.
		ClCvEventMgr.HandleLockItemEvent			= new EventHandlerWithArgs(HandleLockItemEvent);			// ロックイベントハンドラ.
		ClCvEventMgr.HandleReqExtendInven			= new EventHandlerWithArgs(HandleReqExtendInven);			// インベントリを増やすリクエストハンドラ.
		ClCvEventMgr.HandleReqBreakDownItemEvent	= new EventHandlerWithArgs(HandleReqBreakDownItemEvent);	// 分解イベントハンドラ.
	}
	
	// 通常アイテムを消費.
	public void DecreaseNormalItemCount(long itemUniqueId, int count)
	{
		_clientLogic._normalItemMgr.DecreaseNormalItemCount(itemUniqueId, count);
	}
	
	// アイテム数の取得.
	public int GetItemCount(long itemUniqueId)
	{
		int count = _clientLogic._normalItemMgr.GetItemCount(itemUniqueId);
		return count;
	}
	
	// IDでアイテムリストを作成.
	public void GetNormalItemList(long itemDefId, List<NormalItemCvData> itemList)
	{
		// The loop checks every index but adds only the one equal to itemDefId, so the list gains
		// at most one entry. Example: itemDefId 3 with 5 held adds (3, 5, 0); an id out of range
		// or a count of 0 adds nothing.
		for(int i = 0; i < _clientLogic._normalItemMgr.GetNormaItemsCount(); i++)
		{
			if(i == itemDefId && _clientLogic._normalItemMgr.GetItemCount(i) > 0)
			{
				itemList.Add(new NormalItemCvData(i, _clientLogic._normalItemMgr.GetItemCount(i),0));
			}
		}
	}
	
	// 通常品アイテムリクエストハンドラ.
	public void HandleReqNormalItemListEvent( EventArgs eventArgs )
	{
		List<NormalItemCvData> NormalItemList = new List<NormalItemCvData>();
		
		// Each item index is checked in turn. Money is skipped, as are items with a zero count,
		// and the response is sent even when the list ends up empty.
		for(int i = 0; i < _clientLogic._normalItemMgr.GetNormaItemsCount(); i++)
		{
			//帝国ポイントは除外
			if(i != (int)NormalItemId.Money)
			{
				int itemCount = _clientLogic._normalItemMgr.GetItemCount(i);
				//所持個数が0でない場合
				if(itemCount > 0)
				{
					NormalItemList.Add(new NormalItemCvData(i, itemCount ,0));
				}
			}
		}
		
		ClCvEventMgr.SendResNormalItemListEvent(new ClCvEventMgr.ResNormalItemListEventArgs(NormalItemList));
	}
	
	// 売却イベントハンドラ.
	void HandleSellItemEvent( EventArgs eventArgs )
	{
		ClCvEventMgr.SellItemEventArgs param = eventArgs as ClCvEventMgr.SellItemEventArgs;
		
		//パラメータ作成
		SellItemsParam requestParam = new SellItemsParam();
		
		//トランザクションIDを取得
		requestParam.txNo = _clientLogic._txNo;
		
		//売りたいItemIdリストを作成
		requestParam.itemNos = new List<long>();
		// The item numbers are copied into a new list, so the request does not share the event's
		// list.
		requestParam.itemNos.AddRange(param._sellItemNoList);
		
		ClientResource.Post(ClientResource.GetUri("/players/{0}/items/sell", _clientLogic._accountClData._playerId), requestParam, 
		    delegate(Response res)
		    {
		        UnifiedChanged changeData = JsonFx.Json.JsonReader.Deserialize<UnifiedChanged>(res.recvString);
		        
				//所持金の更新
				if(changeData.money != null){
					// Only money is taken from this response. Other changed fields are not applied
					// here.
					_clientLogic._player._money = changeData.money.now;
				}
				
				// Removed items are routed by the category given in the request. Any other
				// category changes only the money, and the response event is still sent.
				if(changeData.removedItems != null)
				{
					//売れたアイテムの種類をチェック
					//カイジンカードだったら
					if(param._itemCategory == CommonDefine.ItemCategoryType.KaizinCard)
					{
						//売れたカイジンカードのD-Bから消去
						_clientLogic._kaizinCardMgr.DeleteKaizinCards(changeData.removedItems);
						
						//カイジンLabにもカイジンカードを消してもらう
						KaizinLabScene kaizinLabScene = _clientLogic.GetScene(SceneId.KaizinLabScene) as KaizinLabScene;
						// The lab scene is refreshed after the manager deletes the cards, so its
						// list is rebuilt without the sold ones.
						kaizinLabScene.SendUpdateKaizinCardListEvent(); 
					}
					else if(param._itemCategory == CommonDefine.ItemCategoryType.PartsCard)
					{
						//売れたパーツカードのD-Bから消去
						_clientLogic._partsCardMgr.DeletePartsCards(changeData.removedItems);
						
						//パーツラボにもパーツカードを消してもらう
						PartsCardScene partsCardScene = _clientLogic.GetScene(SceneId.PartsCardScene) as PartsCardScene;
						partsCardScene.SendUpdatePartsCardListEvent(); 
					}
					
				}


		        //完了イベントを送信
		        ClCvEventMgr.SendResSellItemEvent(new ClCvEventMgr.ResSellItemEventArgs());
		    }
		);
	}
	
	// ロックイベントハンドラ.
	void HandleLockItemEvent( EventArgs eventArgs )
	{
		// Locking only updates the local kaizin card manager, with no server request, so the
		// response is sent at once.
		ClCvEventMgr.LockItemEventArgs param = eventArgs as ClCvEventMgr.LockItemEventArgs;
		
		//ロックするアイテムの種類をチェック
		//カイジンカードだったら
		if(param._itemCategory == CommonDefine.ItemCategoryType.KaizinCard)
		{
			//カイジンカードのD-Bをロックさせる
			_clientLogic._kaizinCardMgr.LockKaizinCard(param._LockItemNo);
			
			//カイジンLabにもリストを更新してもらう
			KaizinLabScene kaizinLabScene = _clientLogic.GetScene(SceneId.KaizinLabScene) as KaizinLabScene;
			kaizinLabScene.SendUpdateKaizinCardListEvent(); 
		}
		
		// The response is sent for every category, including those that lock nothing.
		ClCvEventMgr.SendResLockItemEvent(new ClCvEventMgr.ResLockItemEventArgs());
	}
	
	// インベントリを増やすリクエストハンドラ.
	void HandleReqExtendInven( EventArgs eventArgs )
	{
		ClCvEventMgr.ReqExtendInvenArgs param = eventArgs as ClCvEventMgr.ReqExtendInvenArgs;
		
		//パラメータ作成
		ExpandInventoryParam requestParam = new ExpandInventoryParam();
		
		//ECによる処理
		requestParam.byEC = param._byEC;
		
		//POST送信をする
		ClientResource.Post(ClientResource.GetUri("/players/{0}/expandInventory",_clientLogic._accountClData._playerId), requestParam, 
			delegate(Response response)
			{
				//レスポンス取得
				ExpandInventoryResult result = JsonFx.Json.JsonReader.Deserialize<ExpandInventoryResult>(response.recvString);
				
				//プレイヤー情報更新
				_clientLogic.UpdateUnifiedChanged(result.uc);
				
				//次の拡張情報の更新
				_clientLogic.UpdateExpandKaizinInvenInfo(result.nextKaizinInvenSize, result.nextKaizinInvenMoney, result.nextKaizinInvenEC);
				
				// EC使用のトラッキングイベント送信
				CommonFunc.SendAdStoreAppTrackingUseEcEvent();
				
				//インベントリ拡張完了イベントを送信する
				ClCvEventMgr.SendResExtendInven();
			}
		);
	}
	
	// 分解イベントハンドラ.
	void HandleReqBreakDownItemEvent( EventArgs eventArgs )
	{
		ClCvEventMgr.ReqBreakDownItemEventArgs param = eventArgs as ClCvEventMgr.ReqBreakDownItemEventArgs;
		
		//パラメータ作成
		SellItemsParam requestParam = new SellItemsParam();
		
		//トランザクションIDを取得
		requestParam.txNo = _clientLogic._txNo;
		
		//分解したいItemIdリストを作成
		requestParam.itemNos = new List<long>();
		// The transaction number and item numbers fill the request the same way as for selling.
		requestParam.itemNos.AddRange(param._itemNoList);
		
		// The breakdown uses the sell parameter type with the current transaction number. Every
		// removed item is treated as a kaizin card.
		ClientResource.Post(ClientResource.GetUri("/players/{0}/items/breakdown", _clientLogic._accountClData._playerId), requestParam, 
		    delegate(Response res)
		    {
		        // Unlike selling, the whole changed data is applied here, so money and item stacks
		        // update along with the removed cards.
		        UnifiedChanged changeData = JsonFx.Json.JsonReader.Deserialize<UnifiedChanged>(res.recvString);
				
				//プレイヤー情報更新
				_clientLogic.UpdateUnifiedChanged(changeData);
				
				//分解したカイジンカードのD-Bから消去
				_clientLogic._kaizinCardMgr.DeleteKaizinCards(changeData.removedItems);
						
				//カイジンLabにもカイジンカードを消してもらう
				KaizinLabScene kaizinLabScene = _clientLogic.GetScene(SceneId.KaizinLabScene) as KaizinLabScene;
				// The lab list is rebuilt after the manager deletes the cards, so the broken-down
				// cards no longer appear in it.
				kaizinLabScene.SendUpdateKaizinCardListEvent(); 

		        //完了イベントを送信
		        ClCvEventMgr.SendResBreakDownItemEvent(new ClCvEventMgr.ResBreakDownItemEventArgs(changeData.normalItemStacks));
		    }
		);

	}
}
