/*
 * Handles the gacha requests raised by the view: draws paid with conspiracy points, single and
 * eleven-card draws paid with empire points or tickets, and box gacha resets. InitHandler stores
 * one handler per request on ClCvEventMgr. Each draw handler first checks local state (points,
 * price, card inventory room). If a check fails, it sends a gacha error event and shows a popup;
 * otherwise it posts a request to the server. Response callbacks deserialize the result and add
 * each kaizin card to _kaizinCardMgr, marking it new when its itemId is missing from the shared
 * _cardDefIdHashSet. They then update player and gacha info and send a response event that carries
 * the card list. Because the set is filled as cards are read, a card id repeated within one
 * response counts as new only the first time.
 */
using static Entity;
using System;
using System.Collections.Generic;

// ガチャSceneクラス.
public class GachaScene : Scene
{
	// コンストラクタ.
	// clientLogic		:クライアントロジック.
	public GachaScene(ClientLogic clientLogic) : base(clientLogic, SceneId.GachaScene) {}
	
	// 初期化.
	public override void Init()
	{
		base.Init();
	}
	
	// 処理の登録.
	public override void InitHandler()
	{
		// Base registration runs first, then this scene's five gacha handlers are stored.
		base.InitHandler();
		
		// Assigned with =, so any handler earlier held by each of these event fields is replaced,
		// not added to.
		ClCvEventMgr.HandleReqConspiracyGachaEvent      = new EventHandlerWithArgs(HandleReqConspiracyGachaEvent);       // 陰謀ガチャを引くイベント.
		ClCvEventMgr.HandleReqSerialConspiracyGachaEvent    = new EventHandlerWithArgs(HandleReqSerialConspiracyGachaEvent); // 陰謀ガチャを連続で引くイベント.
		ClCvEventMgr.HandleReqPlayGachaEvent            = new EventHandlerWithArgs(HandleReqPlayGachaEvent);             // ガチャを引くイベント.
		ClCvEventMgr.HandleReqSerialPlayGachaEvent      = new EventHandlerWithArgs(HandleReqSerialPlayGachaEvent);       // ガチャを連続で引くイベント.
		ClCvEventMgr.HandleReqBoxGachaResetEvent        = new EventHandlerWithArgs(HandleReqBoxGachaResetEvent);         // ボックスガチャの箱リセット要求イベント.
	}
	
	// 陰謀ガチャを引くイベントの処理.
	// EventHandlerWithArgs規約.
	void HandleReqConspiracyGachaEvent( EventArgs eventArgs )
	{
		// 陰謀度を取得.
		int conspiracyPoint = _clientLogic._player._conspiracyPoint;
		
		// 陰謀度が100未満の場合は.
		if(conspiracyPoint < 100)
		{
			// エラーイベントを送信.
			CvEventMgr.SendGachaErrorEvent(null);
			
			// 陰謀度がたりませんエラー表示.
			ClientViewFunc.ActivateErrorPopUpUi(ErrorDefine.NOT_ENOUGH_CONSPIRACYPOINT, 0);
		}
		else if(conspiracyPoint >= 100)
		{
			// カイジンカードリストを取得.
			List<KaizinCardDataCv> kaizinCardList = new List<KaizinCardDataCv>();
			// GetKaizinCardList fills the list passed in. Only its Count is used here, compared
			// against _kaizinInvenSize to block the draw when the inventory is already full.
			_clientLogic._kaizinCardMgr.GetKaizinCardList(kaizinCardList);
			
			//既にカイジンカードの所有数が最大数以上の時
			if(kaizinCardList.Count >= _clientLogic._kaizinInvenSize)
			{
				//Resイベント送信
				CvEventMgr.SendGachaErrorEvent(null);
				
				//エラーポップアップを出す
				ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.OverMaxKaizinCard);	
			}
			else
			{
				
				//ガチャ開始に必要なパラメータを作成する
				QuantityParam param = new QuantityParam();
				// A single draw asks for one card. The 100-point cost is not subtracted here; the
				// callback adds the server's conspiracyPnt.delta to the player's points instead.
				param.count = 1;
				
				// 陰謀ガチャ.
				ClientResource.Post(ClientResource.GetUri("/players/{0}/gacha/playFreeGacha", _clientLogic._accountClData._playerId), param, 
					delegate(Response res)
					{
						// カードのリストを作成する.
						List<KaizinCardDataCv> cardList = new List<KaizinCardDataCv>();
						
						// レスポンスを取得.
						UnifiedChanged gachaResult = JsonFx.Json.JsonReader.Deserialize<UnifiedChanged>(res.recvString);
						
						// カードの数だけ追加.
						foreach(Entity.KaizinCard createdItem in gachaResult.createdItems.kaizinCards)
						{
							// 型がKaizinCardの場合は.
							if(createdItem.GetType() == typeof(Entity.KaizinCard))
							{
								// カイジンカード.
								Entity.KaizinCard kaizinCardData = createdItem;
								
								// 新規カードの判定.
								bool isNewCard = _clientLogic._cardDefIdHashSet.Contains(kaizinCardData.itemId);
								
								// 新規カードではない場合は.
								if(isNewCard == true)
								{
									//新規カードではない
									isNewCard = false;
								}
								else
								{
									//新規カードだった
									
									//HashSetにへカイジンカードを登録する
									_clientLogic._cardDefIdHashSet.Add(kaizinCardData.itemId);
									
									// The flag from Contains means "already owned", so it is
									// inverted. An id seen before gives false. An unseen id is
									// added to the set and gives true, which is why a second copy
									// in the same response is not new.
									isNewCard = true;
								}
								
								// Mgrにカイジンカードを追加.
								KaizinCardDataCv kaizinCard = _clientLogic._kaizinCardMgr.AddKaizinCard(kaizinCardData);
								
								// 新規カードの判定を変更
								kaizinCard.UpdateNewCardState( isNewCard );
								
								// カードリストに追加.
								cardList.Add( kaizinCard );
							}
						}
						
						// 陰謀度の減算.
						_clientLogic._player._conspiracyPoint += gachaResult.conspiracyPnt.delta;
						
						// 陰謀度を取得.
						int ownConspiracyPoint = _clientLogic._player._conspiracyPoint;
						
						// ガチャを引いた結果送信.
						ClCvEventMgr.SendResConspiracyGachaEvent(new ClCvEventMgr.ResConspiracyGachaEventArgs(cardList, ownConspiracyPoint));
					}
				);
			}
		}

	}
	
	// 陰謀ガチャを連続で引くイベントの処理.
	// EventHandlerWithArgs規約.
	void HandleReqSerialConspiracyGachaEvent( EventArgs eventArgs )
	{
		// 陰謀度を取得.
		int ownConspiracyPoint = _clientLogic._player._conspiracyPoint;
		
		// 陰謀度が足りない場合
		if (ownConspiracyPoint < 100)
		{
			// エラーイベントを送信.
			CvEventMgr.SendGachaErrorEvent(null);
			
			// 陰謀度が足りませんエラー表示.
			ClientViewFunc.ActivateErrorPopUpUi(ErrorDefine.NOT_ENOUGH_CONSPIRACYPOINT, 0);
		}
		else
		{
			// カイジンカードリストを取得.
			List<KaizinCardDataCv> kaizinCardList = new List<KaizinCardDataCv>();
			// A full inventory blocks the request even when the points would pay for several
			// draws.
			_clientLogic._kaizinCardMgr.GetKaizinCardList(kaizinCardList);
			
			//既にカイジンカードの所有数が最大数以上の時
			if(kaizinCardList.Count >= _clientLogic._kaizinInvenSize)
			{
				//Resイベント送信
				CvEventMgr.SendGachaErrorEvent(null);
				
				//エラーポップアップを出す
				ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.OverMaxKaizinCard);	
			}
			else
			{
				//ガチャ開始に必要なパラメータを作成する
				QuantityParam param = new QuantityParam();
				
				//カードを引く回数を計算する
				while(ownConspiracyPoint >= 100)
				{
					// Each pass spends 100 points locally and adds one draw. With 350 points, for
					// example, the loop can run three times, leaving 250, 150 and 50, and stops
					// once fewer than 100 remain. The local count is only used to size the
					// request; the stored point total is changed only by the server's delta in the
					// callback.
					ownConspiracyPoint -= 100;
					
					//回数を増やす
					param.count++;
					
					//回数がカイジンカードの最大所持数or10回に到達したら抜ける
					if (kaizinCardList.Count + param.count == _clientLogic._kaizinInvenSize || param.count == 10)
					{
						// Both stop tests use ==, which is enough because each pass raises the sum
						// and the count by exactly one. The capacity check above guarantees Count
						// starts below _kaizinInvenSize. For example, with 40 cards and a size of
						// 42, the loop stops after two draws even if points remain.
						break;
					}
				}
				
				//陰謀ガチャ連続リクエストを送信する
				ClientResource.Post(ClientResource.GetUri("/players/{0}/gacha/playFreeGacha", _clientLogic._accountClData._playerId), param, 
					delegate(Response res)
					{
						//カードのリストを作成する
						List<KaizinCardDataCv> cardList = new List<KaizinCardDataCv>();
				
						// レスポンスを取得.
						UnifiedChanged gachaResult = JsonFx.Json.JsonReader.Deserialize<UnifiedChanged>(res.recvString);
				
						// カードをリストに追加する.
						foreach(Entity.KaizinCard createdItem in gachaResult.createdItems.kaizinCards)
						{
							// 型がKaizinCardの場合は.
							if(createdItem.GetType() == typeof(Entity.KaizinCard))
							{
								// カイジンカード.
								Entity.KaizinCard kaizinCardData = createdItem;
						
								// 新規カードの判定.
								bool isNewCard = _clientLogic._cardDefIdHashSet.Contains(kaizinCardData.itemId);
								
								// 新規カードではない場合は.
								if(isNewCard == true)
								{
									//新規カードではない
									isNewCard = false;
								}
								else
								{
									//新規カードだった
									
									//HashSetにへカイジンカードを登録する
									_clientLogic._cardDefIdHashSet.Add(kaizinCardData.itemId);
									
									isNewCard = true;
								}
								
								// Mgrにカイジンカードを追加.
								KaizinCardDataCv kaizinCard = _clientLogic._kaizinCardMgr.AddKaizinCard(kaizinCardData);
						
								// 新規カードの判定を変更
								kaizinCard.UpdateNewCardState( isNewCard );
								
								// カードリストに追加.
								cardList.Add( kaizinCard );
							}
						}
						
						// 陰謀度の減算.
						_clientLogic._player._conspiracyPoint += gachaResult.conspiracyPnt.delta;
						
						// 陰謀度を取得.
						ownConspiracyPoint = _clientLogic._player._conspiracyPoint;
						
						// ガチャを引いた結果送信.
						ClCvEventMgr.SendResConspiracyGachaEvent(new ClCvEventMgr.ResConspiracyGachaEventArgs(cardList, ownConspiracyPoint));
					}
				);
			}
		}
		
	}
	
	// ガチャを引くイベントの処理.
	// EventHandlerWithArgs規約.
	void HandleReqPlayGachaEvent( EventArgs eventArgs )
	{
		// The as cast expects ReqPlayGachaEventArgs. With any other argument type, param is null
		// and the next line throws NullReferenceException.
		ClCvEventMgr.ReqPlayGachaEventArgs param = eventArgs as ClCvEventMgr.ReqPlayGachaEventArgs;
		int gachaId = param._gachaId;
		
		// カイジンカードリストを取得.
		List<KaizinCardDataCv> kaizinCardList = new List<KaizinCardDataCv>();
		// Single and ticket draws are blocked only when the inventory is already at or above its
		// size, not when it has exactly one free slot.
		_clientLogic._kaizinCardMgr.GetKaizinCardList(kaizinCardList);
		
		//既にカイジンカードの所有数が最大数以上の時
		if(kaizinCardList.Count >= _clientLogic._kaizinInvenSize)
		{
			//Resイベント送信
			CvEventMgr.SendGachaErrorEvent(null);
			
			//エラーポップアップを出す
			ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.OverMaxKaizinCard);	
		}
		else
		{
			// チケットを使って引く場合は.
			if(param._gachaByTicket == true)
			{
				// ガチャを引く.
				OnRecvCallback callback = (Response res) =>
				{
					// カードのリストを作成する.
					List<KaizinCardDataCv> cardList = new List<KaizinCardDataCv>();
				
					// レスポンスを取得.
					PlayGachaResult gachaResult = JsonFx.Json.JsonReader.Deserialize<PlayGachaResult>(res.recvString);
					// On success, the ticket path replaces gacha info with the flag true. It
					// refreshes the three ticket counts from uc instead of applying the whole
					// UnifiedChanged. A code other than 0 to 3 sends no event back to the view.
					if( gachaResult.error == 0 )
					{
						// カードの数だけ追加.
						foreach(Entity.KaizinCard createdItem in gachaResult.uc.createdItems.kaizinCards)
						{
							// 型がKaizinCardの場合は.
							if(createdItem.GetType() == typeof(Entity.KaizinCard))
							{
								// カイジンカード.
								Entity.KaizinCard kaizinCardData = createdItem;
								
								// 新規カードの判定.
								bool isNewCard = _clientLogic._cardDefIdHashSet.Contains(kaizinCardData.itemId);
								
								// 新規カードではない場合は.
								if(isNewCard == true)
								{
									//新規カードではない
									isNewCard = false;
								}
								else
								{
									//新規カードだった
									
									//HashSetにへカイジンカードを登録する
									_clientLogic._cardDefIdHashSet.Add(kaizinCardData.itemId);
									
									isNewCard = true;
								}
								
								// Mgrにカイジンカードを追加.
								KaizinCardDataCv kaizinCard = _clientLogic._kaizinCardMgr.AddKaizinCard(kaizinCardData);
								
								// 新規カードの判定を変更
								kaizinCard.UpdateNewCardState( isNewCard );
								
								// カードリストに追加.
								cardList.Add( kaizinCard );
							}
						}
						
						// ガチャ情報の置き換え.
						_clientLogic._gachaHomeInfoMgr.UpdateGacha(gachaId, gachaResult, true);
						
						//ガチャチケット情報を更新する
						_clientLogic._player.UpdateGachaTicket(gachaResult.uc.gachaTicket, gachaResult.uc.racialGachaTicket, gachaResult.uc.eventGachaTicket);
						
						//ガチャチケットの数を取得
						int useGachaTicket = _clientLogic._player.GetGachaTicket(gachaId);
						
						// ガチャを引いた結果送信.
						ClCvEventMgr.SendResPlayGachaEvent(new ClCvEventMgr.ResPlayGachaEventArgs(cardList, useGachaTicket));
					}
					else if(gachaResult.error == 1)
					{
						//ガチャBOXに残りが1以下の場合
						
						// エラーイベントを送信.
						CvEventMgr.SendGachaErrorEvent(null);
						//ガチャ制限エラー表示.
						ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.GachaBoxShortage);
					}
					else if(gachaResult.error == 2)
					{
						//ガチャ制限中の場合
						
						// エラーイベントを送信.
						CvEventMgr.SendGachaErrorEvent(null);
						//ガチャ制限エラー表示.
						ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.GachaNotReady);
					}
					else if(gachaResult.error == 3)
					{
						//トランザクションが曲がっていた場合
						
						// エラーイベントを送信.
						CvEventMgr.SendGachaErrorEvent(null);
						//ガチャ混み合いエラー表示.
						ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.GachaTooBusy);
					}
				};
				
				//チュートリアルガチャの時はガチャID判定せずに引く.
				if(param._isTutorialGacha == true)
				{
					// Tutorial draws ignore the requested gachaId for the request itself and
					// derive a reward id from the leader's kaizin type. The callback still uses
					// gachaId for UpdateGacha and GetGachaTicket.
					KaizinType leaderKaizinType = LeaderDbMgr.Instance.GetLeaderDbData(_clientLogic._player._leaderId).kaizinType;
					int tutorialGachaId = CommonDefine.Tutorial.GetTutorialGachaRewardId(leaderKaizinType);
					
					// ガチャを引く.
					ClientResource.Post(ClientResource.GetUri("/players/{0}/checkoutTutorial/{1}", _clientLogic._accountClData._playerId
																											, tutorialGachaId), null, 
						callback
					);
				}
				else
				{
					// ガチャを引く.
					ClientResource.Post(ClientResource.GetUri("/players/{0}/gacha/{1}/useGachaTicket", _clientLogic._accountClData._playerId, gachaId), null, 
						callback
					);
				}
			}
			else
			{
				// 所持帝国ポイントを取得.
				int ownEmpirePoint = _clientLogic._player._empirePoint;
				
				// ガチャの値段取得.
				int userGachaPrice = _clientLogic._gachaHomeInfoMgr.GetGachaBoxInfo(gachaId).gachaPrice;
				// The price is chosen in this order: first-time price, then sale price, then the
				// box's base price, with 0 meaning "not set". For example, base 300,
				// firstSalePrice 0 and salePrice 250 give 250.
				GachaSaleInfo saleInfo = _clientLogic._gachaHomeInfoMgr.GetGachaSaleInfo(gachaId);
				// Without sale info, the base gachaPrice from GetGachaBoxInfo stands.
				if(saleInfo != null)
				{
					// 引いたことのない人への値段.
					if(saleInfo.firstSalePrice != 0)
					{ userGachaPrice = saleInfo.firstSalePrice; }
					// セール値段.
					else if(saleInfo.salePrice != 0)
					{ userGachaPrice = saleInfo.salePrice; }
				}
				
				// 帝国ポイントが足りない場合は.
				if(ownEmpirePoint < userGachaPrice)
				{
					// When points are short, no request is posted; the view gets the error event
					// and a queued popup instead.
					CvEventMgr.SendGachaErrorEvent(null);	// エラーイベントを送信.
					
					// ポップアップ作成.
					List<BtData> btData = new List<BtData>();
					// The buy button's callback sends a move to ShopSceneUi with Shop_EmpireBankUi
					// as its shop data.
					btData.Add(new BtData("buy_bt_name", 
						// ECを買う画面へ遷移.
						new CallbackType(() =>
							{
								// ショップ画面遷移を送信.
								ShopSceneUiData uiData = 
									new ShopSceneUiData(UiId.Shop_EmpireBankUi
														, null
														);
								// this is passed as the sender of the move event.
								CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, uiData, null));
							}
						)
						, true, false));
					// The cancel button carries a null callback, so it only closes the popup.
					btData.Add(new BtData("cancel", null, true, false));
					// The message text is looked up by the caption key not_enough_ec, and the
					// popup closes by touch.
					MsgPopUpUiData popUpData = new MsgPopUpUiData(UiId.PopUpUi_Msg, CapDbMgr.GetCap("not_enough_ec"), btData, MsgPopUpUiType.CloseByTouch);
					// The popup is queued through an event rather than activated directly, unlike
					// the inventory error popups above.
					CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpData, null));
				}
				else
				{
					// ガチャを引く.
					ClientResource.Post(ClientResource.GetUri("/players/{0}/gacha/{1}/playGacha", _clientLogic._accountClData._playerId, gachaId), null, 
						delegate(Response res)
						{
							// カードのリストを作成する.
							List<KaizinCardDataCv> cardList = new List<KaizinCardDataCv>();
							
							// レスポンスを取得.
							PlayGachaResult gachaResult = JsonFx.Json.JsonReader.Deserialize<PlayGachaResult>(res.recvString);
							// Error 0 is success. Codes 1 to 3 each show their own popup. Any
							// other code sends nothing back.
							if( gachaResult.error == 0 )
							{
								// カードの数だけ追加.
								foreach(Entity.KaizinCard createdItem in gachaResult.uc.createdItems.kaizinCards)
								{
									// 型がKaizinCardの場合は.
									if(createdItem.GetType() == typeof(Entity.KaizinCard))
									{
										// カイジンカード.
										Entity.KaizinCard kaizinCardData = createdItem;
										
										// 新規カードの判定.
										bool isNewCard = _clientLogic._cardDefIdHashSet.Contains(kaizinCardData.itemId);
										
										// 新規カードではない場合は.
										if(isNewCard == true)
										{
											//新規カードではない
											isNewCard = false;
										}
										else
										{
											//新規カードだった
											
											//HashSetにへカイジンカードを登録する
											_clientLogic._cardDefIdHashSet.Add(kaizinCardData.itemId);
											
											isNewCard = true;
										}
										
										// Mgrにカイジンカードを追加.
										KaizinCardDataCv kaizinCard = _clientLogic._kaizinCardMgr.AddKaizinCard(kaizinCardData);
										
										// 新規カードの判定を変更
										kaizinCard.UpdateNewCardState( isNewCard );
										
										// カードリストに追加.
										cardList.Add( kaizinCard );
									}
								}
								
								// ガチャ情報の置き換え.
								_clientLogic._gachaHomeInfoMgr.UpdateGacha(gachaId, gachaResult, false);
								
								// ガチャを引いた時の変動を反映.
								_clientLogic.UpdateUnifiedChanged(gachaResult.uc);
								
								//ガチャチケットの数を取得
								int useGachaTicket = _clientLogic._player.GetGachaTicket(gachaId);
								
								// EC使用のトラッキングイベント送信.
								CommonFunc.SendAdStoreAppTrackingUseEcEvent();
								
								// ガチャを引いた結果送信.
								ClCvEventMgr.SendResPlayGachaEvent(new ClCvEventMgr.ResPlayGachaEventArgs(cardList, useGachaTicket));
							}
							else if(gachaResult.error == 1)
							{
								//ガチャBOXに残りが1以下の場合
								
								// エラーイベントを送信.
								CvEventMgr.SendGachaErrorEvent(null);
								//ガチャ制限エラー表示.
								ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.GachaBoxShortage);
							}
							else if(gachaResult.error == 2)
							{
								//ガチャ制限中の場合
								
								// エラーイベントを送信.
								CvEventMgr.SendGachaErrorEvent(null);
								//ガチャ制限エラー表示.
								ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.GachaNotReady);
							}
							else if(gachaResult.error == 3)
							{
								//トランザクションが曲がっていた場合
								
								// エラーイベントを送信.
								CvEventMgr.SendGachaErrorEvent(null);
								//ガチャ混み合いエラー表示.
								ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.GachaTooBusy);
							}
						}
					);
				}
			}
		}
	}
	
	// ガチャを連続で引くイベントの処理.
	// EventHandlerWithArgs規約.
	void HandleReqSerialPlayGachaEvent( EventArgs eventArgs )
	{
		// Same cast as the single draw, so it has the same requirement on the argument type.
		ClCvEventMgr.ReqPlayGachaEventArgs param = eventArgs as ClCvEventMgr.ReqPlayGachaEventArgs;
		// Only _gachaId is read from the arguments. The ticket and tutorial flags are not checked
		// in this handler, so the eleven-card draw always goes through the empire point path.
		int gachaId = param._gachaId;
		
		// 所持帝国ポイントを取得.
		int ownEmpirePoint = _clientLogic._player._empirePoint;
		
		// ガチャの値段取得.
		int userGachaPrice = _clientLogic._gachaHomeInfoMgr.GetGachaBoxInfo(gachaId).gacha11Price;
		// The eleven-card prices (gacha11Price, firstSalePrice11, salePrice11) follow the same
		// priority as the single draw.
		GachaSaleInfo saleInfo = _clientLogic._gachaHomeInfoMgr.GetGachaSaleInfo(gachaId);
		// Without sale info, the base gacha11Price stands.
		if(saleInfo != null)
		{
			// 引いたことのない人への値段.
			if(saleInfo.firstSalePrice11 != 0)
			{ userGachaPrice = saleInfo.firstSalePrice11; }
			// セール値段.
			else if(saleInfo.salePrice11 != 0)
			{ userGachaPrice = saleInfo.salePrice11; }
		}
		
		// 帝国ポイントが足りている場合.
		if(ownEmpirePoint >= userGachaPrice)
		{
			// カイジンカードリストを取得.
			List<KaizinCardDataCv> kaizinCardList = new List<KaizinCardDataCv>();
			// Here the price is checked before the inventory, the reverse of the single draw. Room
			// for all eleven cards is required: with a size of 50, 39 cards pass (39 + 11 = 50)
			// but 40 cards are blocked (51 > 50).
			_clientLogic._kaizinCardMgr.GetKaizinCardList(kaizinCardList);
			
			//カードを11枚追加した際にカイジンカードの所有数が最大数以上になる場合
			if(kaizinCardList.Count + 11> _clientLogic._kaizinInvenSize)
			{
				//Resイベント送信
				CvEventMgr.SendGachaErrorEvent(null);
				
				//エラーポップアップを出す
				ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.OverMaxKaizinCard);
			}
			else
			{
				// ガチャを引く.
				ClientResource.Post(ClientResource.GetUri("/players/{0}/gacha/{1}/playGacha11", _clientLogic._accountClData._playerId, gachaId), null, 
					delegate(Response res)
					{
						// カードのリストを作成する.
						List<KaizinCardDataCv> cardList = new List<KaizinCardDataCv>();
						
						// レスポンスを取得.
						PlayGachaResult gachaResult = JsonFx.Json.JsonReader.Deserialize<PlayGachaResult>(res.recvString);
						//ガチャ制限にかからなかった場合
						if(gachaResult.error == 0)
						{
							// カードの数だけ追加.
							foreach(Entity.KaizinCard createdItem in gachaResult.uc.createdItems.kaizinCards)
							{
								// 型がKaizinCardの場合は.
								if(createdItem.GetType() == typeof(Entity.KaizinCard))
								{
									// カイジンカード.
									Entity.KaizinCard kaizinCardData = createdItem;
									
									// 新規カードの判定.
									bool isNewCard = _clientLogic._cardDefIdHashSet.Contains(kaizinCardData.itemId);
									
									// 新規カードではない場合は.
									if(isNewCard == true)
									{
										//新規カードではない
										isNewCard = false;
									}
									else
									{
										//新規カードだった
										
										//HashSetにへカイジンカードを登録する
										_clientLogic._cardDefIdHashSet.Add(kaizinCardData.itemId);
										
										isNewCard = true;
									}
									
									// Mgrにカイジンカードを追加.
									KaizinCardDataCv kaizinCard = _clientLogic._kaizinCardMgr.AddKaizinCard(kaizinCardData);
									
									// 新規カードの判定を変更
									kaizinCard.UpdateNewCardState( isNewCard );
									
									// カードリストに追加.
									cardList.Add( kaizinCard );
								}
							}
							
							// ガチャ情報の置き換え11連.
							_clientLogic._gachaHomeInfoMgr.UpdateGacha11(gachaId, gachaResult);
							
							// ガチャを引いた時の変動を反映.
							_clientLogic.UpdateUnifiedChanged(gachaResult.uc);
							
							// EC使用のトラッキングイベント送信.
							CommonFunc.SendAdStoreAppTrackingUseEcEvent();
							
							//ガチャチケットの数を取得
							int useGachaTicket = _clientLogic._player.GetGachaTicket(gachaId);
							
							// ガチャを引いた結果送信.
							ClCvEventMgr.SendResPlayGachaEvent(new ClCvEventMgr.ResPlayGachaEventArgs(cardList, useGachaTicket));
						}
						else if(gachaResult.error == 1)
						{
							//ガチャBOXに残りが1以下の場合
							
							//ガチャBOXエラーエラーイベントを送信.
							CvEventMgr.SendGachaErrorEvent(null);
							//ガチャ制限エラー表示.
							ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.GachaBoxShortage);
						}
						else if(gachaResult.error == 2)
						{
							// エラーイベントを送信.
							CvEventMgr.SendGachaErrorEvent(null);
							//ガチャ制限エラー表示.
							ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.GachaNotReady);
						}
						else if(gachaResult.error == 3)
						{
							//トランザクションが曲がっていた場合
							
							// エラーイベントを送信.
							CvEventMgr.SendGachaErrorEvent(null);
							//ガチャ混み合いエラー表示.
							ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.GachaTooBusy);
						}
					}
				);
			}
		}
		else
		{
			// Shortage of points on the eleven-card draw shows the same shop popup as the single
			// draw.
			CvEventMgr.SendGachaErrorEvent(null);	// エラーイベントを送信.
			// ポップアップ作成.
			List<BtData> btData = new List<BtData>();
			// The buy button moves to the empire bank tab of the shop screen.
			btData.Add(new BtData("buy_bt_name", 
				// ECを買う画面へ遷移.
				new CallbackType(() =>
					{
						// ショップ画面遷移を送信.
						ShopSceneUiData uiData = 
							new ShopSceneUiData(UiId.Shop_EmpireBankUi
												, null
												);
						// The lambda captures this, so the move event names the scene as its
						// sender.
						CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, uiData, null));
					}
				)
				, true, false));
			// The cancel button has no callback.
			btData.Add(new BtData("cancel", null, true, false));
			// The popup uses the same caption key and close-by-touch type as the single draw's
			// shortage popup.
			MsgPopUpUiData popUpData = new MsgPopUpUiData(UiId.PopUpUi_Msg, CapDbMgr.GetCap("not_enough_ec"), btData, MsgPopUpUiType.CloseByTouch);
			// Queued like the single draw's popup, after the error event already sent above.
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpData, null));
		}
	}

	//ボックスガチャリセット要求イベントの処理
	void HandleReqBoxGachaResetEvent( EventArgs eventArgs )
	{
		// The as cast expects ReqBoxGachaResetEventArgs. _gachaId from it is used both in the URI
		// and in the callback's Update call.
		ClCvEventMgr.ReqBoxGachaResetEventArgs args = eventArgs as ClCvEventMgr.ReqBoxGachaResetEventArgs;
		
		//POST送信をする
		ClientResource.Post(ClientResource.GetUri("/players/{0}/gacha/{1}/resetGachaBox",_clientLogic._accountClData._playerId, args._gachaId), null, 
			delegate(Response res)
			{
				//テーブル取得
				GachaBoxStat[] infoArray = JsonFx.Json.JsonReader.Deserialize<GachaBoxStat[]>(res.recvString);
				// A null array is treated as a failed reset. Only the gacha_box_reset_fail popup
				// is shown, with no reset response event and no gacha error event.
				if(infoArray != null)
				{
					// The box stats are copied into a List because Update takes a list. Update is
					// then called with the flag false, like the paid single draw's UpdateGacha.
					List<GachaBoxStat> info = new List<GachaBoxStat>();
					info.AddRange(infoArray);
					
					//ガチャ情報の置き換え.
					_clientLogic._gachaHomeInfoMgr.Update(args._gachaId, info, false);
					//リセットイベント送信.
					ClCvEventMgr.SendResBoxGachaResetEvent(new ClCvEventMgr.ResBoxGachaResetEventArgs());
				}
				else 
				{
					//ポップアップ生成
					ClientViewFunc.ActivateMsgPopUpUi(
						CapDbMgr.GetCap("gacha_box_reset_fail"),
						MsgPopUpUiType.CloseByTouch, null);
				}
			}
		);
	}
}
