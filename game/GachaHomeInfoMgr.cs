/*
 * Holds the gacha home info received from the server and answers UI queries about it by gacha id:
 * 1 is special, 2 is event, and 3 to 5 are racial slots 0 to 2. Init registers the info-request
 * handler. When that event fires, the handler requests the info, deserializes the JSON reply into
 * _gachaHomeInfo, forces the event-gacha flag on, passes ticket data to the player and raises the
 * response event. Until that reply arrives _gachaHomeInfo is null, so every getter and update
 * relies on it having run first. After a draw, UpdateGacha writes back sale info, winners and box
 * stats for the drawn gacha.
 */
using System.Collections.Generic;
using System;
using JsonFx.Json;

public class GachaHomeInfoMgr {
	private ClientLogic _owner;
	private Entity.GachaHomeInfo _gachaHomeInfo;
	
	public GachaHomeInfoMgr(){
	}

	public bool Init( ClientLogic owner ){
		_owner = owner;
		ClCvEventMgr.HandleReqGetInfoEvent_ShopGachaUi = new EventHandlerWithArgs ( HandleReqGetInfoEvent_ShopGachaUi );
		return true;
	}

	public bool _eventGachaEnabled{
		get{
			return _gachaHomeInfo.eventGachaEnabled;
		}
	}
	
	/*==================================================================*/
	// ガチャでサブコンテンツを増やしたとき
	/*==================================================================*/
	public bool IsContentsKaizinTypeGacha{
		get{
			return _gachaHomeInfo.isContentsRecialGacha;
		}
	}
	
	public bool IsContentsEventGacha{
		get{
			return _gachaHomeInfo.isContentsEventGacha;
		}
	}

	/*==================================================================*/
	// ガチャUIで取得
	/*==================================================================*/
	public Entity.GachaSaleInfo GetGachaSaleInfo( int gachaId ){
		Entity.GachaSaleInfo retObj=null;
		// Ids 3, 4 and 5 share one racial sale entry, while each has its own box in
		// GetGachaBoxInfo; id 2 and unknown ids give null.
		switch ( gachaId ) {
			case 1:
				retObj = _gachaHomeInfo.specialGachaSale;
				break;
			case 3:
			case 4:
			case 5:
				retObj = _gachaHomeInfo.racialGachaSale;
				break;
			default:
				break;
		}
		return retObj;
	}

	public Entity.GachaBoxInfo GetGachaBoxInfo( int gachaId ){
		Entity.GachaBoxInfo ret=null;
		// Ids 3 to 5 index racialGacha at 0 to 2, so that list needs at least three entries; other
		// ids give null.
		switch( gachaId ){
		case 1:
			ret = _gachaHomeInfo.specialGacha;
			break;
		case 2:
			ret = _gachaHomeInfo.eventGacha;
			break;
		case 3:
			ret = _gachaHomeInfo.racialGacha[0];
			break;
		case 4:
			ret = _gachaHomeInfo.racialGacha[1];
			break;
		case 5:
			ret = _gachaHomeInfo.racialGacha[2];
			break;
		default:
			break;
		}
		return ret;
	}

	//箱ガチャのイベント情報を取得
	public List<Entity.GachaBoxStat> GetBoxGachaEventInfo( int gachaId ){
		Entity.GachaBoxInfo gachBoxInfo = GetGachaBoxInfo ( gachaId );
		return gachBoxInfo.stats;
	}

	//箱ガチャのリセットチェック
	public bool IsBoxGachaReset( int gachaId ){
		// True as soon as any of the first BoxGachaUniqueBoxCount boxes has a draw count above
		// zero, so the stats list must hold at least that many entries; a null list gives false.
		List<Entity.GachaBoxStat> boxGachaEventInfoList = GetBoxGachaEventInfo ( gachaId );
		if ( boxGachaEventInfoList != null ) {
			for (int i = 0; i < ClientLogicConst._data.BoxGachaUniqueBoxCount; ++i) {
				if ( boxGachaEventInfoList[i].draws > 0 ) {
					return true;
				}
			}
		}

		return false;
	}

	/*==================================================================*/
	// ガチャを引いたとき
	/*==================================================================*/
	public void UpdateGacha11( int gachaId, Entity.PlayGachaResult result ){
		// Same steps as UpdateGacha with byTicket left false.
		UpdateInternal ( gachaId, result.saleInfo, result.winner1, result.winner2 );
		Update ( gachaId, result.boxStats );
	}
	public void UpdateGacha( int gachaId, Entity.PlayGachaResult result, bool byTicket=false ){
		UpdateInternal ( gachaId, result.saleInfo, result.winner1, result.winner2 );
		Update ( gachaId, result.boxStats, byTicket );
	}

	//サーバから返ってきた一つ一つのガチャ情報を反映
	public void Update( int gachaId, List<Entity.GachaBoxStat> gachaBoxStat, bool byTicket=false ){
		// Replaces the whole stats list of the matching box instead of merging; byTicket is not
		// read, and ids outside 1 to 5 are ignored.
		if (gachaId == 1) {
			_gachaHomeInfo.specialGacha.stats = gachaBoxStat;
		} else if (gachaId == 2) {
			_gachaHomeInfo.eventGacha.stats = gachaBoxStat;
		} else if (gachaId == 3) {
			_gachaHomeInfo.racialGacha[0].stats = gachaBoxStat;
		} else if (gachaId == 4) {
			_gachaHomeInfo.racialGacha[1].stats = gachaBoxStat;
		} else if (gachaId == 5) {
			_gachaHomeInfo.racialGacha[2].stats = gachaBoxStat;
		}
	}

	/*==================================================================*/
	// ガチャを引いたとき内部
	/*==================================================================*/
	private void UpdateInternal( int gachaId, Entity.GachaSaleInfo saleInfo, string winner1, string winner2 ){
		// Event gacha winners are always overwritten, even with null, while sale info is kept when
		// the server sends none.
		if (gachaId == 2 ) {
			_gachaHomeInfo.eventGacha.winner1 = winner1;
			_gachaHomeInfo.eventGacha.winner2 = winner2;
		} else if ( gachaId == 1 ) {
			if ( saleInfo != null ) {
				_gachaHomeInfo.specialGachaSale = saleInfo;
			}
		} else if ( gachaId == 3 || gachaId == 4 || gachaId == 5 ) {
			if ( saleInfo != null ) {
				_gachaHomeInfo.racialGachaSale = saleInfo;
			}
		}
	}

	//ガチャ情報要求イベント
	private void HandleReqGetInfoEvent_ShopGachaUi( EventArgs eventArgs ){
		ClSvEventMgr.Instance.SendGetGachaHomeInfo( (Response res) => {
			// Runs when the reply arrives; the response event goes out only after the data and
			// tickets are set, so listeners that read the getters see the new info.
			Entity.GachaHomeInfo gachaHomeInfo = JsonReader.Deserialize<Entity.GachaHomeInfo>(res.recvString);
			//ガチャ用データセット
			_gachaHomeInfo = gachaHomeInfo;
			//テストメニューで操作できるようにここでON
			_gachaHomeInfo.eventGachaEnabled = true;
			//イベントガチャチケット情報
			_owner._player.UpdateEventGachaTicket(_gachaHomeInfo.eventGachaTicket,_gachaHomeInfo.eventGachaEventNo);
			//応答
			ClCvEventMgr.SendResGetInfoEvent_ShopGachaUi(null);
		});
	}
}
