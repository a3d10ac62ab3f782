/*
 * Defines the EventArgs payloads that ClCvEventMgr passes for battles and loadouts. For entering
 * and leaving action raid, boss, raid, strike and ranking PvP battles there are paired Req and Res
 * types, and there are also types for leader, kaizin card, parts card, DNA set and ranking board
 * data. Req types carry what a request needs and Res types carry what came back, all filled in
 * their constructors. Every payload here that takes a list or dictionary builds its own copy, and
 * the ranking board result converts server items into RankingCvData as it is built.
 * ReqBattleResultEventArgs also carries the handler meant to receive the matching result.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ClCvEventMgr
{

    #region ACTIONレイドバトル
    // ACTIONレイドバトル開始
    public class ReqEnterAcdBattleEventArgs : EventArgs
    {
        // ブーストカード
        public List<BattleKaizinCardData> _opponentKaizinCardList = new List<BattleKaizinCardData>();
        //MissionId
        public int _missionId = 0;
        // CMスロットのPatternId
        public int _cmSlotPatternDbId;
        //レイドPUSH受信情報
        public bool _receivedRaidPush;

        /// <summary>
        /// The two save-data parameters are optional and default to null, so callers may leave them
        /// out; the properties then read null. The other four values are required.
        /// </summary>
        public ReqEnterAcdBattleEventArgs(List<BattleKaizinCardData> opponentBattleKaizinCardDataList, int missionId, int cmSlotPatternDbId, bool receivedRaidPush,
            InGameSaveData inGameSaveData = null, BattleSaveData battleSaveData = null) {
            // AddRange copies the elements into this instance's list, so the caller can reuse or
            // clear its own list afterwards. A null list throws ArgumentNullException.
            _opponentKaizinCardList.AddRange(opponentBattleKaizinCardDataList);
            _missionId = missionId;
            _cmSlotPatternDbId = cmSlotPatternDbId;
            _receivedRaidPush = receivedRaidPush;
            this._inGameSaveData = inGameSaveData;
            this._battleSaveData = battleSaveData;
        }

        /// <summary>
        /// The save data is readable from outside, but only this constructor sets it.
        /// </summary>
        public InGameSaveData _inGameSaveData { get; private set; }
        public BattleSaveData _battleSaveData { get; private set; }
    }
    public class ResEnterAcdBattleEventArgs : EventArgs {
        /// <summary>
        /// A public field set by the constructor, so handlers can still replace it, unlike the
        /// read-only properties used by most types here.
        /// </summary>
        public AcdBattleUiData _acdBattleUiData;

        public ResEnterAcdBattleEventArgs(AcdBattleUiData acdBattleUiData) {
            _acdBattleUiData = acdBattleUiData;
        }
    }

    // ACTIONレイドバトル終了
    public class ReqExitAcdBattleEventArgs : EventArgs {
        public ReqExitAcdBattleEventArgs(BattleType battleType, BattleResultData battleResultData) {
            _battleType = battleType;
            _battleResultData = battleResultData;
        }
        /// <summary>
        /// Battle type and result data are fixed at construction through private setters, so
        /// handlers can read them but not replace them.
        /// </summary>
        public BattleType _battleType { get; private set; }
        public BattleResultData _battleResultData { get; private set; }
    }
    public class ResExitAcdBattleEventArgs : EventArgs {
        /// <summary>
        /// Unlike the request, the response carries a BattleResultType and a coin amount instead of
        /// the full BattleResultData.
        /// </summary>
        public ResExitAcdBattleEventArgs(BattleType battleType, BattleResultType battleResultType, long changedCoin) {
            _battleType = battleType;
            _battleResultType = battleResultType;
            this._changedCoin = changedCoin;
        }

        public BattleType _battleType { get; private set; }
        public BattleResultType _battleResultType { get; private set; }
        //帰還で獲得したコイン
        public long _changedCoin { get; private set; }
    }
    // ACTION帰還
    public class ResRetreatAcdBattleEventArgs : EventArgs {
        /// <summary>
        /// Carries only the coin change; a retreat result has no battle type or result type.
        /// </summary>
        public ResRetreatAcdBattleEventArgs(long changedCoin) {
            _changedCoin = changedCoin;
        }

        //帰還で獲得したコイン
        public long _changedCoin { get; private set; }
    }
    #endregion // ACTIONレイドバトル

    #region チュートリアルバトル
    //　チュートリアルバトルの報酬カード
    public class TutorialBattleRewardEventArgs : EventArgs
    {
        //ゲット報酬
        public MiscCmd_CardReward _cardReward;

        public TutorialBattleRewardEventArgs(MiscCmd_CardReward cardReward)
        {
            // This reward is the type's only payload, and because it is a public field, handlers
            // may replace it after construction.
            this._cardReward = cardReward;
        }
    }
    #endregion // チュートリアルバトル

    #region ボスバトル
    // ボスバトル
    public class ReqEnterBossBattleEventArgs : EventArgs {
        public int _missionId = 0;
        public bool _isContinue = false;
        /// <summary>
        /// isContinue defaults to false, so a request built from only a mission id carries
        /// _isContinue false.
        /// </summary>
        public ReqEnterBossBattleEventArgs(int missionId, bool isContinue = false) {
            this._missionId = missionId;
            this._isContinue = isContinue;
        }
      
    }

    public class ResEnterBossBattleEventArgs : EventArgs {
        public ResEnterBossBattleEventArgs(BossBattleUiData uiData) {
            // The UI data is exposed only through the read-only property _bossBattleUiDataNew.
            this._bossBattleUiDataNew = uiData;
        }

        public BossBattleUiData _bossBattleUiDataNew { get; private set; }
    }

    public class ReqExitBossBattleEventArgs : EventArgs {
        /// <summary>
        /// The request and response for leaving a boss battle have the same shape. No
        /// BattleResultData or coin amount travels with them, unlike the action raid and raid exit
        /// types.
        /// </summary>
        public ReqExitBossBattleEventArgs(BattleType battleType, BattleResultType battleResultType) {
            _battleType = battleType;
            _battleResultType = battleResultType;
        }
        public BattleType _battleType { get; private set; }
        public BattleResultType _battleResultType { get; private set; }
    }

    public class ResExitBossBattleEventArgs : EventArgs {
        /// <summary>
        /// Mirrors ReqExitBossBattleEventArgs field for field, so a handler can pass the request's
        /// two values straight back.
        /// </summary>
        public ResExitBossBattleEventArgs(BattleType battleType, BattleResultType battleResultType) {
            _battleType = battleType;
            _battleResultType = battleResultType;
        }
        public BattleType _battleType { get; private set; }
        public BattleResultType _battleResultType { get; private set; }
    }
    #endregion // ボスバトル

    #region RAIDバトル
    // RAIDバトル開始
    public class ReqEnterRaidBattleEventArgs : EventArgs {
        /// <summary>
        /// Both values are captured here and are read-only afterwards. The conquest value is an int
        /// taken as passed, with no range check.
        /// </summary>
        public ReqEnterRaidBattleEventArgs(bool receivedRaidPush, int curConquestValue) {
            _receivedRaidPush = receivedRaidPush;
            _curConquestValue = curConquestValue;
        }

        //レイドPUSH受信情報
        public bool _receivedRaidPush { get; private set; }
        //MMニュースへの移行時点での最新制圧率
        public int _curConquestValue { get; private set; }
    }
    public class ResEnterRaidBattleEventArgs : EventArgs {
        /// <summary>
        /// A public field, unlike the read-only properties in the request type above.
        /// </summary>
        public RaidBattleUiData _raidBattleUiData;

        public ResEnterRaidBattleEventArgs(RaidBattleUiData raidBattleUiData) {
            _raidBattleUiData = raidBattleUiData;
        }
    }
    // RAIDバトル終了
    public class ReqExitRaidBattleEventArgs : EventArgs {
        /// <summary>
        /// Same shape as ReqExitAcdBattleEventArgs: the full BattleResultData goes to the handler,
        /// not just a result type.
        /// </summary>
        public ReqExitRaidBattleEventArgs(BattleType battleType, BattleResultData battleResultData) {
            _battleType = battleType;
            _battleResultData = battleResultData;
        }
        public BattleType _battleType { get; private set; }
        public BattleResultData _battleResultData { get; private set; }
    }
    public class ResExitRaidBattleEventArgs : EventArgs {
        /// <summary>
        /// Extends the action raid exit response with _pushSent. The other three values have the
        /// same meaning as in ResExitAcdBattleEventArgs.
        /// </summary>
        public ResExitRaidBattleEventArgs(BattleType battleType, BattleResultType battleResultType, long changedCoin, bool pushSent) {
            _battleType = battleType;
            _battleResultType = battleResultType;
            this._changedCoin = changedCoin;
            this._pushSent = pushSent;
        }

        public BattleType _battleType { get; private set; }
        public BattleResultType _battleResultType { get; private set; }
        //帰還で獲得したコイン
        public long _changedCoin { get; private set; }
        //RAID PUSH送信情報
        public bool _pushSent { get; private set; }
    }
    // RAID帰還
    public class ResRetreatRaidBattleEventArgs : EventArgs {
        /// <summary>
        /// Like the action retreat result, this carries only the coin amount.
        /// </summary>
        public ResRetreatRaidBattleEventArgs(long changedCoin) {
            _changedCoin = changedCoin;
        }

        //帰還で獲得したコイン
        public long _changedCoin { get; private set; }
    }
    #endregion // RAIDバトル

    #region Leader
    // リーダー情報
    public class ResLeaderDataCvEventArgs : EventArgs {
        /// <summary>
        /// A public field holding the leader data as given; the constructor makes no copy of the
        /// reference.
        /// </summary>
        public LeaderDataCv _leaderDataCv;

        public ResLeaderDataCvEventArgs(LeaderDataCv leaderDataCv) {
            _leaderDataCv = leaderDataCv;
        }
    }

    // 装備パーツ情報
    public class ResEquipPartsCardDataEventArgs : EventArgs {
        public Dictionary<PartsCategory, PartsCardDataCv> _partsCardDataCvDic;

        public ResEquipPartsCardDataEventArgs(Dictionary<PartsCategory, PartsCardDataCv> partsCardDataCvDic) {
            // A new Dictionary is built from the argument, so later adds or removes on the
            // caller's dictionary leave this one unchanged. There is at most one PartsCardDataCv
            // per PartsCategory key. A null argument throws ArgumentNullException.
            _partsCardDataCvDic = new Dictionary<PartsCategory, PartsCardDataCv>(partsCardDataCvDic);
        }
    }

    // 装備開始カード情報
    public class ResEquipKaizinCardDataEventArgs : EventArgs {
        public List<KaizinCardDataCv> _kaizinCardDataCvList = new List<KaizinCardDataCv>();
        public ResEquipKaizinCardDataEventArgs(List<KaizinCardDataCv> kaizinCardDataCvList) {
            // The list is copied in the same way as the other list payloads; a null list throws
            // and an empty one leaves the field empty.
            _kaizinCardDataCvList.AddRange(kaizinCardDataCvList);
        }
    }
    #endregion

    // 海人カードインベントリ取得結果
    public class ResKaizinCardListEventArgs : EventArgs {
        public List<KaizinCardDataCv> _kaizinCardEquipDataCvList = new List<KaizinCardDataCv>();
        /// <summary>
        /// The card list and the holding limit arrive together, so a handler can compare
        /// _kaizinCardEquipDataCvList.Count with _maxKaizinCardCount, for example 48 held against a
        /// limit of 50.
        /// </summary>
        public ResKaizinCardListEventArgs(List<KaizinCardDataCv> kaizinCardDataCvList, int maxKaizinCardCount) {
            _kaizinCardEquipDataCvList.AddRange(kaizinCardDataCvList);
            this._maxKaizinCardCount = maxKaizinCardCount;
        }

         //プレイヤーの保持出来る海人カード数
        public int _maxKaizinCardCount { get; private set; }
    }
    // 海人カードの装備リクエスト
    public class EquipKaizinCardEventArgs : EventArgs {
        public long _kaizinCardNo = -1;
        public int _equipSlotIndex = -1;
        public bool _directEquipFromInventory = false;
        /// <summary>
        /// directEquipFromInventory is optional and defaults to false. The card number is a long
        /// and the slot index is an int, and both are stored without checks.
        /// </summary>
        public EquipKaizinCardEventArgs(long kaizinCardNo, int equipSlotIndex, bool directEquipFromInventory = false) {
            _kaizinCardNo = kaizinCardNo;
            _equipSlotIndex = equipSlotIndex;
            _directEquipFromInventory = directEquipFromInventory;
        }
    }
    // 海人カードの装備外しリクエスト
    public class UnequipKaizinCardEventArgs : EventArgs {
        public long _kaizinCardNo;
        /// <summary>
        /// Carries only the card number; no slot index is needed to remove a card.
        /// </summary>
        public UnequipKaizinCardEventArgs(long kaizinCardNo) {
            _kaizinCardNo = kaizinCardNo;
        }
    }

    // パーツカードインベントリ取得結果
    public class ResPartsCardListEventArgs : EventArgs {
        public List<PartsCardDataCv> _partsCardEquipDataCvList = new List<PartsCardDataCv>();
        public ResPartsCardListEventArgs(List<PartsCardDataCv> partsCardDataCvList) {
            _partsCardEquipDataCvList.AddRange(partsCardDataCvList);
        }
    }
    // パーツカードの装備リクエスト
    public class EquipPartsCardEventArgs : EventArgs {
        public long _partsCardNo;
        /// <summary>
        /// Unlike the kaizin card request, this carries only the card number, with no slot index or
        /// direct-equip flag.
        /// </summary>
        public EquipPartsCardEventArgs(long partsCardNo) {
            _partsCardNo = partsCardNo;
        }
    }
    // パーツカードの装備外しリクエスト
    public class UnequipPartsCardEventArgs : EventArgs {
        public long _partsCardNo;
        public UnequipPartsCardEventArgs(long partsCardNo) {
            _partsCardNo = partsCardNo;
        }
    }

    // PvPリクエスト
    //最新使用DNAの取得
    public class ResRecentDnaSetEventArgs : EventArgs {
        public ResRecentDnaSetEventArgs(DnaSetCvData dnaSetCvData) {
            // The DNA set is readable by handlers but fixed at construction.
            _dnaSetCvData = dnaSetCvData;
        }

        //最新使用DNA
        public DnaSetCvData _dnaSetCvData { get; private set; }
    }
    //ターゲット検索
    public class ReqStrikeTargetEventArgs : EventArgs {
        public ReqStrikeTargetEventArgs(DnaCodeCvData dnaCodeCvData) {
            // The whole request is one DnaCodeCvData, kept read-only.
            _dnaCodeCvData = dnaCodeCvData;
        }

        //リクエストパラメータ
        public DnaCodeCvData _dnaCodeCvData { get; private set; }
    }
    public class ResStrikeTargetEventArgs : EventArgs {
        public List<StrikeTargetDataCv> _strikeTargetDataCvList = new List<StrikeTargetDataCv>();

        //DNAデータ
        public DnaSetCvData _dnaSetCvData { get; private set; }

        /// <summary>
        /// The copied target list is paired with a DnaSetCvData. An empty argument list gives an
        /// empty _strikeTargetDataCvList, and a null one throws.
        /// </summary>
        public ResStrikeTargetEventArgs(List<StrikeTargetDataCv> strikeTargetDataCvList, DnaSetCvData dnaSetCvData) {
            _strikeTargetDataCvList.AddRange(strikeTargetDataCvList);
            this._dnaSetCvData = dnaSetCvData;
        }
    }
    // バトル開始リクエスト
    public class ReqEnterStrikeBattleEventArgs : EventArgs {
        /// <summary>
        /// Carries the chosen DNA set id and code id together with a PvpTargetDetailData.
        /// ResStrikeTargetDetailDataEventArgs holds the same three values, so a detail response can
        /// feed this request.
        /// </summary>
        public ReqEnterStrikeBattleEventArgs(int dnaSetDbId, int dnaCodeDbId, PvpTargetDetailData pvpTargetDetailData) {
            _dnaSetDbId = dnaSetDbId;
            _dnaCodeDbId = dnaCodeDbId;
            _pvpTargetDetailData = pvpTargetDetailData;
        }

        //dnaSet
        public int _dnaSetDbId { get; private set; }

        //dnaCode
        public int _dnaCodeDbId { get; private set; }

        //PvP対象情報
        public PvpTargetDetailData _pvpTargetDetailData { get; private set; }
    }
    public class ResEnterStrikeBattleEventArgs : EventArgs {
        /// <summary>
        /// pvpBattleUiData defaults to null, so a response built from only the ClientErrorCode
        /// leaves _pvpBattleUiData null.
        /// </summary>
        public ResEnterStrikeBattleEventArgs(ClientErrorCode clientErrorCode, PvpBattleUiData pvpBattleUiData = null) {
            _clientErrorCode = clientErrorCode;
            _pvpBattleUiData = pvpBattleUiData;
        }

        //ClientErrorCode
        public ClientErrorCode _clientErrorCode { get; private set; }

        //バトル開始情報
        public PvpBattleUiData _pvpBattleUiData { get; private set; }
    }
    // バトル終了リクエスト
    public class ReqExitStrikeBattleEventArgs : EventArgs {
        public ReqExitStrikeBattleEventArgs(BattleType battleType, BattleResultType battleResultType) {
            // Only the battle type and result type travel with the request, as with boss and
            // ranking exits.
            _battleType = battleType;
            _battleResultType = battleResultType;
        }
        public BattleType _battleType { get; private set; }
        public BattleResultType _battleResultType { get; private set; }
    }
    public class ResExitStrikeBattleEventArgs : EventArgs {
        public ResExitStrikeBattleEventArgs(BattleType battleType, BattleResultType battleResultType) {
            // The response repeats the request's two values, each read-only.
            _battleType = battleType;
            _battleResultType = battleResultType;
        }

        public BattleType _battleType { get; private set; }
        public BattleResultType _battleResultType { get; private set; }
    }
    //ターゲット詳細取得
    public class ReqStrikeTargetDetailDataEventArgs : EventArgs {
        /// <summary>
        /// The target is identified by the player id together with the DNA set id and code id.
        /// </summary>
        public ReqStrikeTargetDetailDataEventArgs(int dnaSetDbId, int dnaCodeDbId, long playerId) {
            _dnaSetDbId = dnaSetDbId;
            _dnaCodeDbId = dnaCodeDbId;
            _playerId = playerId;
        }

        //dnaSet
        public int _dnaSetDbId { get; private set; }
        
        //dnaCode
        public int _dnaCodeDbId { get; private set; }

        //プレイヤーID
        public long _playerId { get; private set; }
    }
    public class ResStrikeTargetDetailDataEventArgs : EventArgs {
        /// <summary>
        /// The two DNA ids are returned together with the detail, so a handler can match it to the
        /// request that asked for it.
        /// </summary>
        public ResStrikeTargetDetailDataEventArgs(int dnaSetDbId, int dnaCodeDbId, PvpTargetDetailData pvpTargetDetailData) {
            _dnaSetDbId = dnaSetDbId;
            _dnaCodeDbId = dnaCodeDbId;
            _pvpTargetDetailData = pvpTargetDetailData;
        }

        //dnaSet
        public int _dnaSetDbId { get; private set; }

        //dnaCode
        public int _dnaCodeDbId { get; private set; }

        //PvP対象情報
        public PvpTargetDetailData _pvpTargetDetailData { get; private set; }
    }

    /// <summary>
    /// バトル結果情報をリクエスト
    /// </summary>
    public class ReqBattleResultEventArgs : EventArgs
    {
        public bool _isRetreat = false;

        //バトル結果情報受信時のハンドラー
        public EventHandlerWithArgs _handleResBattleResultEvent { get; private set; }  

        /// <summary>
        /// The callback for the result travels inside the request itself, together with the retreat
        /// flag. The flag starts false but is always set here.
        /// </summary>
        public ReqBattleResultEventArgs(bool isRetreat, EventHandlerWithArgs handleResBattleResultEvent)
        {
            _handleResBattleResultEvent = handleResBattleResultEvent;
            _isRetreat = isRetreat;
        }
    }

    /// <summary>
    /// バトル結果情報を受取
    /// </summary>
    public class ResBattleResultEventArgs : EventArgs
    {
        /// <summary>
        /// The response carries both the summary BattleResultType and the full BattleResultData.
        /// </summary>
        public ResBattleResultEventArgs(BattleResultType battleResult, BattleResultData battleResultData)
        {
            _battleResult = battleResult;
            _battleResultData = battleResultData;
        }
      
        //バトル結果
        public BattleResultType _battleResult { get; private set; }

        // バトルの結果データ
        public BattleResultData _battleResultData { get; private set; }
    }

    #region ランキングバトル
    // ランキングバトル開始
    public class ResEnterRankingPvpBattleEventArgs : EventArgs {
        /// <summary>
        /// Both trailing parameters are optional. A response built from only the error code reads
        /// _pvpBattleUiData as null and _pvpBattleOpponentType as 0.
        /// </summary>
        public ResEnterRankingPvpBattleEventArgs(ClientErrorCode clientErrorCode, PvpBattleUiData pvpBattleUiData = null, int pvpBattleOpponentType = 0) {
            _clientErrorCode = clientErrorCode;// ClientErrorCode
            _pvpBattleUiData = pvpBattleUiData; // バトル開始情報
            _pvpBattleOpponentType = pvpBattleOpponentType; // PvP対象者のタイプ
        }

        public ClientErrorCode _clientErrorCode { get; private set; }
        public PvpBattleUiData _pvpBattleUiData { get; private set; }
        public int _pvpBattleOpponentType { get; private set; }
    }

    // ランキングバトル終了
    public class ReqExitRankingPvpBattleEventArgs : EventArgs {
        /// <summary>
        /// Same two values as the other exit requests, each read-only.
        /// </summary>
        public ReqExitRankingPvpBattleEventArgs(BattleType battleType, BattleResultType battleResultType) {
            _battleType = battleType;
            _battleResultType = battleResultType;
        }
        public BattleType _battleType { get; private set; }
        public BattleResultType _battleResultType { get; private set; }
    }
    public class ResExitRankingPvpBattleEventArgs : EventArgs {
        /// <summary>
        /// Mirrors the request's two values.
        /// </summary>
        public ResExitRankingPvpBattleEventArgs(BattleType battleType, BattleResultType battleResultType) {
            _battleType = battleType;
            _battleResultType = battleResultType;
        }

        public BattleType _battleType { get; private set; }
        public BattleResultType _battleResultType { get; private set; }
    }

    // ランキングバトルイベント状態取得結果
    public class ResRankingBattleEventStatusEventArgs : EventArgs {
        public ResRankingBattleEventStatusEventArgs(Entity.LiveEventStatus status) {
            // Stores the status read-only.
            _status = status;
        }

        public Entity.LiveEventStatus _status { get; private set; }
    }

    // ランキングバトルランキング情報
    public class ReqRankingBattleBoardEventArgs : EventArgs {
        /// <summary>
        /// The three query values are stored unchanged. _queryParam is a plain int, and this class
        /// does no check of it against _queryType.
        /// </summary>
        public ReqRankingBattleBoardEventArgs(RankingType rankingType, Entity.RankingBoardQueryType queryType, int queryParam) {
            _rankingType = rankingType;
            _queryType = queryType;
            _queryParam = queryParam;
        }
        public RankingType _rankingType { get; private set; }
        public Entity.RankingBoardQueryType _queryType { get; private set; }
        public int _queryParam { get; private set; }
    }

    public class ResRankingBattleBoardEventArgs : EventArgs {
        public ResRankingBattleBoardEventArgs(List<Entity.RankingBoardItem> rankingBoardItemList) {
            // Builds a fresh list rather than copying the input, converting each
            // Entity.RankingBoardItem in turn.
            _rankingCvDataList = new List<RankingCvData>();
            // A null item list throws as soon as the foreach starts; an empty one leaves an empty
            // list.
            foreach(Entity.RankingBoardItem info in rankingBoardItemList) {
                // ranking and vranking are each shifted by one. For example, an item with ranking
                // 0 and vranking 4 becomes a RankingCvData with 1 and 5. The other eight fields
                // are passed through as they are.
                RankingCvData data = new RankingCvData(info.playerId, info.ranking + 1, info.vranking + 1, info.name,
                info.kaizinType, info.costumeId, info.agitId, info.lv, info.score, info.countryCode);
                // Input order is kept, so the list order matches the server item order.
                _rankingCvDataList.Add(data);
            }
        }

        //ランキング情報リスト
        public List<RankingCvData> _rankingCvDataList { get; private set; }
    }
    #endregion // ランキングバトル
}
