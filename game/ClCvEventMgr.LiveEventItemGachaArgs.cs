/*
 * Holds three result payloads: the list of live events, the power-up item activity flag with its
 * status, and one kaizin card from a gacha draw.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ClCvEventMgr
{
    #region V006開催イベント取得
    public class ResLiveEventDataListEvent : EventArgs
    {
        public List<LiveEventCvData> _liveEventCvDataList;
        public ResLiveEventDataListEvent(List<LiveEventCvData> liveEventCvDataList)
        {
            // Stores the caller's list itself rather than a copy. Later changes to that list show
            // through here, and a null argument leaves the field null.
            _liveEventCvDataList = liveEventCvDataList;
        }
    }
    #endregion

    #region パワーアップアイテム取得状況
    public class ResItemActivityStatusEventArgs : EventArgs {
        public bool _isActive; // ランキングイベント開催ならTrue
        public Entity.ItemActivityStatus _itemActivityStatus;

        public ResItemActivityStatusEventArgs(bool isActive, Entity.ItemActivityStatus itemActivityStatus) {
            _isActive = isActive;
            _itemActivityStatus = itemActivityStatus;
        }
    }
    #endregion

    // ガチャ結果
    public class ResGachaKaizinCardEventArgs : EventArgs {
        public KaizinCardDataCv _kaizinCardDataCv;

        public ResGachaKaizinCardEventArgs(KaizinCardDataCv kaizinCardDataCv) {
            _kaizinCardDataCv = kaizinCardDataCv;
        }
    }
}
