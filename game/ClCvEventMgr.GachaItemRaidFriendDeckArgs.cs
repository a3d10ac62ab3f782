/*
 * Defines the event-argument payloads that ClCvEventMgr passes for request and response events
 * covering purchases, gacha, items, inventory, raids, rankings, friends, messages, decks, DNA
 * traps and the card collection. Each class captures its constructor arguments into properties
 * with private setters or into public fields. Some constructors copy incoming lists into new
 * lists, so later edits to the caller's list do not show through; others keep the caller's
 * reference as is. The classes share no state and need no call order beyond construction. The only
 * conversion logic is in the ranking response and in the status wrapper that reads an entity on
 * each access.
 */
using System;
using System.Collections.Generic;

public partial class ClCvEventMgr {

    /// <summary>
    /// Holds three strings exactly as given, with no validation. Null or empty values reach
    /// handlers unchanged, and the private setters stop handlers from replacing them.
    /// </summary>
    public class ResCreatePayloadArgs : EventArgs {
        public ResCreatePayloadArgs(string payLoad, string tid, string bpInfo) {
            _payLoad = payLoad;
            _tid     = tid;
            _bpInfo  = bpInfo;
        }

        public string _payLoad { get; private set; }
        public string _tid     { get; private set; }
        public string _bpInfo  { get; private set; }
    }
    
    /// <summary>
    /// Android purchase-check request. It stores the Entity.Purchase object and the JSON purchase
    /// string side by side. The constructor does not check that the string describes the same
    /// purchase as the object.
    /// </summary>
    public class ReqCheckPurchaseArgsAndroid : EventArgs {
        public ReqCheckPurchaseArgsAndroid(Entity.Purchase purchase, string jsonPurchaseInfo, EcItemCvData ecItemCvData) {
            _purchase         = purchase;
            _jsonPurchaseInfo = jsonPurchaseInfo;
            _ecItemCvData     = ecItemCvData;
        }

        public Entity.Purchase _purchase { get; private set; }
        public string _jsonPurchaseInfo { get; private set; }
        public EcItemCvData _ecItemCvData { get; private set; }
    }

    /// <summary>
    /// iPhone counterpart of the Android request. It carries a single receipt string instead of a
    /// purchase object plus JSON, together with the same EcItemCvData type, so handlers for the two
    /// platforms get different payload shapes.
    /// </summary>
    public class ReqCheckPurchaseArgsIphone : EventArgs {
        public ReqCheckPurchaseArgsIphone(string receiptData, EcItemCvData ecItemCvData) {
            _receiptData       = receiptData;
            _ecItemCvData      = ecItemCvData;
        }

        public string _receiptData { get; private set; }
        public EcItemCvData _ecItemCvData { get; private set; }
    }

    /// <summary>
    /// Pairs the check result with the JSON purchase string so a handler can link the outcome back
    /// to the purchase data. Both values are stored as given.
    /// </summary>
    public class ResCheckPurchaseArgs : EventArgs {
        public ResCheckPurchaseArgs(Entity.CheckPurchaseResult result, string jsonPurchaseInfo) {
            _result = result;
            _jsonPurchaseInfo = jsonPurchaseInfo;
        }

        public Entity.CheckPurchaseResult _result { get; private set; }
        public string _jsonPurchaseInfo { get; private set; }
    }

    /// <summary>
    /// These are public fields, not properties, so any handler can reassign them. The list is the
    /// caller's own reference, not a copy, so changes to that list after the event is raised are
    /// visible here.
    /// </summary>
    public class ResConspiracyGachaEventArgs : EventArgs {
        public ResConspiracyGachaEventArgs(List<KaizinCardDataCv> kaizinCardDataCvList, int conspiracyPoint) {
            _kaizinCardDataCvList = kaizinCardDataCvList;
            _conspiracyPoint      = conspiracyPoint;
        }

        public int _conspiracyPoint;
        public List<KaizinCardDataCv> _kaizinCardDataCvList;
    }

    public class ReqPlayGachaEventArgs : EventArgs {
        /// <summary>
        /// isTutorialGacha defaults to false, so a call with only the id and the ticket flag builds
        /// a normal, non-tutorial request.
        /// </summary>
        public ReqPlayGachaEventArgs(int gachaId, bool gachaByTicket, bool isTutorialGacha = false) {
            _gachaByTicket      = gachaByTicket;
            _isTutorialGacha    = isTutorialGacha;
            _gachaId            = gachaId;
        }

        public int _gachaId;
        public bool _gachaByTicket;
        public bool _isTutorialGacha;
    }

    public class ResPlayGachaEventArgs : EventArgs {
        /// <summary>
        /// The card list is stored by reference, like the other gacha response. The ticket count is
        /// taken as given, with no range check.
        /// </summary>
        public ResPlayGachaEventArgs(List<KaizinCardDataCv> kaizinCardDataCvList, int gachaTicketCount) {
            _kaizinCardDataCvList  = kaizinCardDataCvList;
            _gachaTicketCount      = gachaTicketCount;
        }

        public int _gachaTicketCount;
        public List<KaizinCardDataCv> _kaizinCardDataCvList;
    }

    /// <summary>
    /// Carries only the gacha id, in a public field, for a reset request.
    /// </summary>
    public class ReqBoxGachaResetEventArgs : EventArgs {
        public ReqBoxGachaResetEventArgs(int gachaId) {
            _gachaId = gachaId;
        }

        public int _gachaId;
    }

    /// <summary>
    /// Has no data. Raising it only signals that the reset response arrived.
    /// </summary>
    public class ResBoxGachaResetEventArgs : EventArgs {
        public ResBoxGachaResetEventArgs() {
            
        }
    }

    public class ResNormalItemListEventArgs : EventArgs {
        /// <summary>
        /// Builds a new list and fills it with AddRange. Later edits to the caller's list do not
        /// reach this copy, but the elements themselves are shared. There is no null guard, so a
        /// null argument makes AddRange throw ArgumentNullException.
        /// </summary>
        public ResNormalItemListEventArgs(List<NormalItemCvData> normalItemCvDataList) {
            _normalItemCvDataList = new List<NormalItemCvData>();
            _normalItemCvDataList.AddRange(normalItemCvDataList);
        }

        public List<NormalItemCvData> _normalItemCvDataList { get; private set; }
    }

    public class ResOwnedRaidEventArgs : EventArgs {
        /// <summary>
        /// Uses the same copy pattern as the item list response. A null list throws from AddRange,
        /// and the copy is shallow.
        /// </summary>
        public ResOwnedRaidEventArgs(List<OwnedRaidCvData> ownedRaidCvDataList) {
            _ownedRaidCvDataList = new List<OwnedRaidCvData>();
            _ownedRaidCvDataList.AddRange(ownedRaidCvDataList); 
        }

        public List<OwnedRaidCvData> _ownedRaidCvDataList { get; private set; }
    }

    public class SellItemEventArgs : EventArgs {
        /// <summary>
        /// count defaults to 1 when omitted. The list of item numbers is stored by reference, so it
        /// is not protected from later changes by the caller.
        /// </summary>
        public SellItemEventArgs(List<long> sellItemNoList, int itemCategory, int count = 1) {
            _itemCategory        = itemCategory;
            _count               = count;
            _sellItemNoList      = sellItemNoList;
        }

        public List<long> _sellItemNoList;
        public int _itemCategory;
        public int _count;
    }

    /// <summary>
    /// Has no data. Raising it only marks completion of a sell request.
    /// </summary>
    public class ResSellItemEventArgs : EventArgs {
        public ResSellItemEventArgs() {

        }
    }

    public class LockItemEventArgs : EventArgs {
        /// <summary>
        /// Targets a single item number in one category, unlike the sell request, which takes a
        /// list. Both values are public fields.
        /// </summary>
        public LockItemEventArgs(long lockItemNo, int itemCategory) {
            _itemCategory       = itemCategory;
            _LockItemNo         = lockItemNo;
        }

        public long _LockItemNo;
        public int _itemCategory;
        
    }

    /// <summary>
    /// Has no data. Raising it only marks completion of a lock request.
    /// </summary>
    public class ResLockItemEventArgs : EventArgs {
        public ResLockItemEventArgs() {
            
        }
    }

    public class ReqExtendInvenArgs : EventArgs {
        /// <summary>
        /// The single flag is the only input to an inventory-extension request and is stored in a
        /// public field.
        /// </summary>
        public ReqExtendInvenArgs(bool byEC) {
            _byEC = byEC;
        }

        public bool _byEC;
    }

    public class ResInvenExtensionInfoArgs : EventArgs {
        /// <summary>
        /// Stores the three next-extension values without range checks. A handler receives whatever
        /// the response supplied, including zero or negative numbers.
        /// </summary>
        public ResInvenExtensionInfoArgs(int nextKaizinInvenMoney, int nextKaizinInvenEC, int nextKaizinInvenSize) {
            _nextKaizinInvenMoney   = nextKaizinInvenMoney;
            _nextKaizinInvenEC      = nextKaizinInvenEC;
            _nextKaizinInvenSize    = nextKaizinInvenSize;
        }

        public int _nextKaizinInvenMoney;
        public int _nextKaizinInvenEC;
        public int _nextKaizinInvenSize;
    }

    public class ReqBreakDownItemEventArgs : EventArgs {
        /// <summary>
        /// The item number list is stored by reference. A null or empty list is accepted as is.
        /// </summary>
        public ReqBreakDownItemEventArgs(List<long> itemNoList) {
            _itemNoList     = itemNoList;
        } 

        public List<long> _itemNoList;
    }

    public class ResBreakDownItemEventArgs : EventArgs {
        /// <summary>
        /// The changed-stack list is kept by reference, not copied.
        /// </summary>
        public ResBreakDownItemEventArgs(List<Entity.ItemStackChanged> normalItemStacks) {
            _normalItemStacks = normalItemStacks;
        }

        public List<Entity.ItemStackChanged> _normalItemStacks;
    }

    public class ResRaidDataEventArgs : EventArgs {
        /// <summary>
        /// Copies the room list as the list responses above do, so a null list throws
        /// ArgumentNullException. The reward flag and event status are stored as given.
        /// </summary>
        public ResRaidDataEventArgs(List<RaidRoomSimpleCvData> raidRoomSimpleCvDataList, bool isExistReward, Entity.LiveEventStatus liveEventStatus) {
            _raidRoomSimpleCvDataList  = new List<RaidRoomSimpleCvData>();
            _raidRoomSimpleCvDataList.AddRange(raidRoomSimpleCvDataList);
            _isExistReward = isExistReward;
            _liveEventStatus = liveEventStatus;
        }

        public List<RaidRoomSimpleCvData> _raidRoomSimpleCvDataList { get; private set; }
        public bool _isExistReward { get; private set; }
        public Entity.LiveEventStatus _liveEventStatus { get; private set; }
    }

    public class ReqEnterRaidRoomEventArgs : EventArgs {
        /// <summary>
        /// Bundles the target room with the scene, the enter type and the push flag. Handlers get
        /// all four values from one object.
        /// </summary>
        public ReqEnterRaidRoomEventArgs(RaidRoomSimpleCvData raidRoomSimpleCvData, SceneId sceneId, MissionRaidEnterType missionRaidEnterType, bool receivedRaidPush) {
            _raidRoomSimpleCvData  = raidRoomSimpleCvData;
            _sceneId               = sceneId;
            _missionRaidEnterType  = missionRaidEnterType;
            _receivedRaidPush      = receivedRaidPush;
        }

        public RaidRoomSimpleCvData _raidRoomSimpleCvData { get; private set; }
        public SceneId _sceneId { get; private set; }
        public MissionRaidEnterType _missionRaidEnterType { get; private set; }
        public bool _receivedRaidPush { get; private set; }
    }

    public class ResEnterRaidRoomEventArgs : EventArgs {
        /// <summary>
        /// Only errorCode is required. When a caller passes just the code, error becomes
        /// EnterRaidRoomResultErrorType.None and the three data properties are null, so a reader
        /// must test them before use.
        /// </summary>
        public ResEnterRaidRoomEventArgs(ClientErrorCode errorCode, EnterRaidRoomResultErrorType error = EnterRaidRoomResultErrorType.None,
                                         RaidBattleUiData raidBattleUiData = null, RaidRoomSimpleCvData raidRoomSimpleCvData = null, RaidRoomDetailCvData raidRoomDetailCvData = null) {
            _errorCode                    = errorCode;
            _error                        = error;
            _raidBattleUiData             = raidBattleUiData;
            _raidRoomSimpleCvData         = raidRoomSimpleCvData;
            _raidRoomDetailCvData         = raidRoomDetailCvData;
        }

        public ClientErrorCode _errorCode { get; private set; }
        public EnterRaidRoomResultErrorType _error { get; private set; }
        public RaidBattleUiData _raidBattleUiData { get; private set; }
        public RaidRoomSimpleCvData _raidRoomSimpleCvData { get; private set; }
        public RaidRoomDetailCvData _raidRoomDetailCvData { get; private set; }
    }

    public class ResEventRaidBattleCvDataEventArgs : EventArgs {
        /// <summary>
        /// Carries the battle data and the reward data together, both stored by reference.
        /// </summary>
        public ResEventRaidBattleCvDataEventArgs(RaidBattleCvData raidBattleCvData, BattleRewardData battleRewardData) {
            _raidBattleCvData   = raidBattleCvData;
            _battleRewardData   = battleRewardData;
        }

        public RaidBattleCvData _raidBattleCvData { get; private set; }
        public BattleRewardData _battleRewardData { get; private set; }
    }

    public class ReqGetRaidRewardEventArgs : EventArgs {
        /// <summary>
        /// Identifies which raid room the reward request is for.
        /// </summary>
        public ReqGetRaidRewardEventArgs(RaidRoomSimpleCvData raidRoomSimpleCvData) {
            _raidRoomSimpleCvData = raidRoomSimpleCvData;
        }

        public RaidRoomSimpleCvData _raidRoomSimpleCvData { get; private set; }
    }

    public class ResGetRaidRewardEventArgs : EventArgs {
        /// <summary>
        /// Pairs an error code with the reward data. Nothing here stops the reward data from being
        /// null when the code reports a failure.
        /// </summary>
        public ResGetRaidRewardEventArgs(ClientErrorCode errorCode, RaidRewardCvData raidRewardCvData) {
            _errorCode          = errorCode;
            _raidRewardCvData   = raidRewardCvData;
        }

        public ClientErrorCode _errorCode { get; private set; }
        public RaidRewardCvData _raidRewardCvData { get; private set; }
    }

    public class ReqExitEventRaidBattleEventArgs : ReqExitBossBattleEventArgs {
        /// <summary>
        /// Passes battleType and battleResultType to the ReqExitBossBattleEventArgs constructor,
        /// then adds the raid room. The result is a raid exit request that carries the base class's
        /// battle values plus the room.
        /// </summary>
        public ReqExitEventRaidBattleEventArgs(BattleType battleType, BattleResultType battleResultType, RaidRoomSimpleCvData raidRoomSimpleCvData) : base(battleType, battleResultType) {
            _raidRoomSimpleCvData = raidRoomSimpleCvData;
        }
        public RaidRoomSimpleCvData _raidRoomSimpleCvData {get; private set;}
    }

    public class ResExitEventRaidBattleEventArgs : EventArgs {
        /// <summary>
        /// Returns only the battle type and result. Unlike the request, it does not carry the room.
        /// </summary>
        public ResExitEventRaidBattleEventArgs(BattleType battleType, BattleResultType battleResultType) {
            _battleType         = battleType;
            _battleResultType   = battleResultType;
        }

        public BattleType _battleType { get; private set; }
        public BattleResultType _battleResultType { get; private set; }
    }

    public class ReqFindRaidEventArgs : EventArgs {
        /// <summary>
        /// Holds a single int id for the find request, with no validation.
        /// </summary>
        public ReqFindRaidEventArgs(int raidDbId) {
            _raidDbId = raidDbId;
        }

        public int _raidDbId { get; private set; }
    }

    public class ReqRaidLogEventArgs : EventArgs {
        /// <summary>
        /// Keys the log request by a long room id, while the find request uses an int id.
        /// </summary>
        public ReqRaidLogEventArgs(long raidRoomId) {
            _raidRoomId = raidRoomId;
        }

        public long _raidRoomId { get; private set; }
    }

    public class ResRaidLogEventArgs : EventArgs {
        /// <summary>
        /// Exposes the room status as a public field, so handlers can replace it.
        /// </summary>
        public ResRaidLogEventArgs(Entity.RaidRoomStatus raidRoomStatus) {
            _raidRoomStatus = raidRoomStatus;
        }

        public Entity.RaidRoomStatus _raidRoomStatus;
    }

    public class ReqRaidCommentListEventArgs : EventArgs {
        /// <summary>
        /// Keys the comment-list request by room id.
        /// </summary>
        public ReqRaidCommentListEventArgs(long raidRoomId) {
            _raidRoomId = raidRoomId;
        }

        public long _raidRoomId { get; private set; }
    }

    public class ResRaidCommentListEventArgs : EventArgs {
        /// <summary>
        /// Stores the chat list by reference, not a copy.
        /// </summary>
        public ResRaidCommentListEventArgs(List<Entity.RaidChatMsg> raidChatMsgList) {
            _raidChatMsgList = raidChatMsgList;
        }

        public List<Entity.RaidChatMsg> _raidChatMsgList;
    }

    public class ReqRaidCommentEventArgs : EventArgs {
        /// <summary>
        /// The comment text is stored as given. Empty or null strings are not rejected here.
        /// </summary>
        public ReqRaidCommentEventArgs(long raidRoomId, string raidComment) {
            _raidRoomId = raidRoomId;
            _raidComment = raidComment;
        }

        public long _raidRoomId { get; private set; }
        public string _raidComment { get; private set; }
    }

    public class ResRaidCommentEventArgs : EventArgs {
        /// <summary>
        /// The posting response has the same shape as the comment-list response and also carries a
        /// chat message list by reference.
        /// </summary>
        public ResRaidCommentEventArgs(List<Entity.RaidChatMsg> raidChatMsgList) {
            _raidChatMsgList = raidChatMsgList;
        }

        public List<Entity.RaidChatMsg> _raidChatMsgList;
    }

    public class ReqRaidRankingEventArgs : EventArgs {
        /// <summary>
        /// Stores the ranking type, query type and query parameter unchanged for the ranking
        /// request.
        /// </summary>
        public ReqRaidRankingEventArgs(RankingType rankingType, Entity.RankingBoardQueryType queryType, int queryParam) {
            _rankingType = rankingType;
            _queryType   = queryType;
            _queryParam  = queryParam;
        }

        public RankingType _rankingType { get; private set; }
        public Entity.RankingBoardQueryType _queryType { get; private set; }
        public int _queryParam { get; private set; }
    }

    public class ResRaidRankingEventArgs : EventArgs {
        /// <summary>
        /// Converts each Entity.RankingBoardItem into a RankingCvData in the same order as the
        /// input. A null input list makes the foreach throw NullReferenceException, and an empty
        /// list yields an empty result.
        /// </summary>
        public ResRaidRankingEventArgs(List<Entity.RankingBoardItem> rankingBoardItemList) {
            _rankingCvDataList = new List<RankingCvData>();
            foreach (Entity.RankingBoardItem item in rankingBoardItemList) {
                // Adds one to both ranking and vranking before building each entry. For example,
                // an item with ranking 0 and vranking 4 becomes an entry with 1 and 5. The other
                // eight fields are passed through unchanged.
                var rankingData = new RankingCvData(item.playerId, item.ranking + 1, item.vranking + 1,
                                                    item.name, item.kaizinType, item.costumeId, item.agitId, item.lv, item.score, item.countryCode);
                _rankingCvDataList.Add(rankingData);
            }
        }

        public List<RankingCvData> _rankingCvDataList { get; private set; }
    }

    /// <summary>
    /// Wraps the entity without copying it. Every property below reads the wrapped object at access
    /// time, so changes to it after construction show through. A null agitStatus makes every getter
    /// and GetMsgSentTimeList throw NullReferenceException.
    /// </summary>
    public class ResAgitStatusEventArgs : EventArgs {
        public ResAgitStatusEventArgs(Entity.AgitStatus agitStatus) {
            _agitStatus = agitStatus;
        }

        private Entity.AgitStatus _agitStatus;

        /// <summary>
        /// 受取可能なギフトの件数を取得する
        /// </summary>
        public int _giftsCount {
            get { return _agitStatus.giftsCount; }
        }

        /// <summary>
        /// 受取可能な運営からのアイテム受取件数を取得する
        /// </summary>
        public int _eventGiftsCount {
            get { return _agitStatus.eventGiftsCount; }
        }

        /// <summary>
        /// 開催中(既に終了していて報酬だけ残っている戦譜棟も含む)のレイドの件数を取得する
        /// </summary>
        public int _raidCount {
            get { return _agitStatus.raidCnt; }
        }

        /// <summary>
        /// 受注可能な戦譜の数を取得する 
        /// </summary>
        public int _dailyQuestRewardCnt {
            get { return _agitStatus.dailyQuestRewardCnt; }
        }

        /// <summary>
        /// 受取可能なイベント戦譜報酬の数を取得する
        /// </summary>
        public int _eventQuestRewardCnt {
            // Reads the entity's dailyQuestEventRewardCnt field, whose name differs from this
            // property's name.
            get { return _agitStatus.dailyQuestEventRewardCnt; }
        }
        /// <summary>
        /// 受取可能なイベント成果報酬の数を取得する
        /// </summary>
        public int _achieveQuestEventRewardCnt {
            get { return _agitStatus.achievementRewardCnt; }
        }

        /// <summary>
        /// Returns the entity's own list, not a copy, so a caller that edits it changes the wrapped
        /// status.
        /// </summary>
        public List<Entity.TickerNews> _tickerNews {
            get { return _agitStatus.tickerNewses; }
        }

        /// <summary>
        /// Returns the entity's list by reference, just as the ticker news property does.
        /// </summary>
        public List<Entity.ECTimeSaleProduct> _ecTimeSaleProductList {
            get { return _agitStatus.ecTimeSaleProducts; }
        }

        /// <summary>
        /// Returns the entity's list directly, with no copy.
        /// </summary>
        public List<Entity.ECPackageProduct> _eCPackageProduct {
            get { return _agitStatus.ecPackageProducts; }
        }

        /// <summary>
        /// メールの時刻のリストを取得する
        /// </summary>
        public List<long> GetMsgSentTimeList() {
            // Builds a fresh list on each call, so edits to the result do not touch the entity.
            var sentTimeList = new List<long>();
            // Appends the three sources in a fixed order: comments, then befriend messages, then
            // strike logs. The result is not sorted. For example, [5], [3, 9] and [] give [5, 3,
            // 9]. A null source list throws ArgumentNullException.
            sentTimeList.AddRange(_agitStatus.commentMsgs);
            sentTimeList.AddRange(_agitStatus.beFriendMsgs);
            sentTimeList.AddRange(_agitStatus.strikeLogMsgs);
            return sentTimeList;
        }
    }

    public class ResMsgDataEventArgs : EventArgs {
        /// <summary>
        /// Copies the list through the List constructor. A null argument throws
        /// ArgumentNullException, and the elements are shared, not cloned.
        /// </summary>
        public ResMsgDataEventArgs(List<MsgCvData> msgCvDataList) {
            _msgCvDataList = new List<MsgCvData>(msgCvDataList);
        }

        public List<MsgCvData> _msgCvDataList { get; private set; }
    }

    public class ResMyFriendDataEventArgs : EventArgs {
        /// <summary>
        /// The message count is stored apart from the friend list and is not computed from its
        /// length, so the two can differ.
        /// </summary>
        public ResMyFriendDataEventArgs(int msgCount, List<MsgCvData> friendCvDataList) {
            _msgCount = msgCount;
            _friendCvDataList = new List<MsgCvData>(friendCvDataList); 
        }

        public List<MsgCvData> _friendCvDataList { get; private set; }
        public int _msgCount { get; private set; }
    }

    public class ReqFindFriendEventArgs : EventArgs {
        /// <summary>
        /// kaizinType and langType default to KaizinType.InvalidType and -1. A call can therefore
        /// give only the find type, name, id and count.
        /// </summary>
        public ReqFindFriendEventArgs(DirectFindFriendType directFindFriendType, string playerNameToFind, long playerIdToFind, int findCount, 
            KaizinType kaizinType = KaizinType.InvalidType, int langType = -1) {
            _directFindFriendType = directFindFriendType;
            _playerNameToFind     = playerNameToFind;
            _playerIdToFind       = playerIdToFind;
            _findCount            = findCount;
            _kaizinType           = kaizinType;
            _langType             = langType;
        }

        public DirectFindFriendType _directFindFriendType { get; private set; }
        public string _playerNameToFind { get; private set; }
        public long _playerIdToFind { get; private set; }
        public int _findCount { get; private set; }
        public KaizinType _kaizinType { get; private set; }
        public int _langType { get; private set; }        
    }

    public class ResFindFriendEventArgs : EventArgs {
        public ResFindFriendEventArgs(List<MsgCvData> friendCvDataList) {
            // Copies the result list, so a null argument throws ArgumentNullException.
            _friendCvDataList = new List<MsgCvData>(friendCvDataList);
        }

        public List<MsgCvData> _friendCvDataList { get; private set; }
    }

    public class ReqFriendDataEventArgs : EventArgs {
        /// <summary>
        /// Identifies the player whose details are being requested.
        /// </summary>
        public ReqFriendDataEventArgs(long playerId) {
            _playerId = playerId;
        }

        public long _playerId { get; private set; }
    }

    public class ResFriendDataEventArgs : EventArgs {
        /// <summary>
        /// The detail info is a public field, while the friend flag is read-only from outside.
        /// </summary>
        public ResFriendDataEventArgs(Entity.FriendDetailInfo friendDetailInfo, bool isMyFriend) {
            _friendDetailInfo = friendDetailInfo;
            _isMyFriend = isMyFriend;
        }

        public Entity.FriendDetailInfo _friendDetailInfo;
        public bool _isMyFriend { get; private set; }
    }

    public class ReqRequireFriendEventArgs : EventArgs {
        /// <summary>
        /// Identifies the player the friend request is sent to.
        /// </summary>
        public ReqRequireFriendEventArgs(long playerId) {
            _playerId = playerId;
        }

        public long _playerId { get; private set; }
    }

    public class ResRequestFriendEventArgs : EventArgs {
        /// <summary>
        /// Reports the outcome as a plain int, not as ClientErrorCode.
        /// </summary>
        public ResRequestFriendEventArgs(int error) {
            _error = error;
        }

        public int _error { get; private set; }
    }

    public class ReqDeleteFriendEventArgs : EventArgs {
        /// <summary>
        /// Identifies the friend to remove by player id.
        /// </summary>
        public ReqDeleteFriendEventArgs(long friendPlayerId) {
            _friendPlayerId = friendPlayerId;
        } 

        public long _friendPlayerId { get; private set; }
    }

    public class SendCommentEventArgs : EventArgs {
        /// <summary>
        /// repliedMsgId defaults to -1 when omitted. It is a public field, while the receiver and
        /// the comment are read-only properties.
        /// </summary>
        public SendCommentEventArgs(long receiverPlayerId, string comment, long repliedMsgId = -1) {
            _receiverPlayerId = receiverPlayerId;
            _comment          = comment;
            _repliedMsgId     = repliedMsgId;
        }
        public long _receiverPlayerId { get; private set; }
        public string _comment { get; private set; }
        public long _repliedMsgId;
    }

    public class ResCommentEventArgs : EventArgs {
        public int _acquiredConspiracyPnt;
        public List<long> _deletedMsgList;

        /// <summary>
        /// When deletedMsgList is omitted or null, the field stays null, not empty, so readers must
        /// check it for null. Otherwise the list is copied.
        /// </summary>
        public ResCommentEventArgs(int acquiredConspiracyPnt, List<long> deletedMsgList = null) {
            _acquiredConspiracyPnt = acquiredConspiracyPnt;

            if (deletedMsgList != null) {
                _deletedMsgList = new List<long>();
                _deletedMsgList.AddRange(deletedMsgList);
            }
        }
    }

    public class ReqDeleteMsgEventArgs : EventArgs {
        /// <summary>
        /// Targets one message by id.
        /// </summary>
        public ReqDeleteMsgEventArgs(long msgId) {
            _msgId = msgId;
        }

        public long _msgId { get; private set; }
    }

    public class ReqDeleteAllMsgEventArgs : EventArgs {
        /// <summary>
        /// The list is created before the null check. The field is therefore never null after
        /// construction, and a null argument simply gives an empty list.
        /// </summary>
        public ReqDeleteAllMsgEventArgs(List<long> msgIdList) {
            _msgIdList = new List<long>();
            if (msgIdList != null) {
                _msgIdList.AddRange(msgIdList);
            }            
        }

        public List<long> _msgIdList;
    }

    public class ReqAcceptReqFriendEventArgs : EventArgs {
        /// <summary>
        /// Identifies the friend request message to accept.
        /// </summary>
        public ReqAcceptReqFriendEventArgs(long msgId) {
            _msgId = msgId;
        }

        public long _msgId { get; private set; }
    }

    public class ResAcceptReqFriendEventArgs : EventArgs {
        /// <summary>
        /// Reports the outcome as an int error code.
        /// </summary>
        public ResAcceptReqFriendEventArgs(int errorCode) {
            _errorCode = errorCode;
        }

        public int _errorCode { get; private set; }
    }

    // DNA対戦履歴とaide.proto
    public class ResDnaPvpLogEventArgs : EventArgs {
        /// <summary>
        /// The battle result list is stored by reference without a null check.
        /// </summary>
        public ResDnaPvpLogEventArgs(List<AideDnaBattleResultCvData> battleResultCvDataList) {
            _battleResultCvDataList = battleResultCvDataList;
        }

        public List<AideDnaBattleResultCvData> _battleResultCvDataList { get;  private set; }
    }
     
    // ホームライトのUI情報
    public class ReqGetInfoEvent_HomeNotificationUiEventArgs : EventArgs {

        /// <summary>
        /// Carries no request data. Raising the event is the whole request.
        /// </summary>
        public ReqGetInfoEvent_HomeNotificationUiEventArgs() {
            
        }
    }

    public class ResGetInfoEvent_HomeNotificationUiEventArgs : EventArgs {
        /// <summary>
        /// The free gacha count is stored in a public field as given.
        /// </summary>
        public ResGetInfoEvent_HomeNotificationUiEventArgs(int freeGachaCount) {
            _freeGachaCount   = freeGachaCount;            
        }

        public int _freeGachaCount;
    }

    public class ResGetInfoEvent_MissionFailUiArgs : EventArgs {
        /// <summary>
        /// The four values are stored unchanged, with no check that the resurrect count or energy
        /// is in range.
        /// </summary>
        public ResGetInfoEvent_MissionFailUiArgs(int curEc, int maxAvailableResurrectCount, int curEnergy, int missionId) {
            _curEc                      = curEc;
            _maxAvailableResurrectCount = maxAvailableResurrectCount;
            _curEnergy                  = curEnergy;
            _missionId                  = missionId;
        }

        public int _curEc;
        public int _maxAvailableResurrectCount; // 最大蘇生回数(ASの表示ようにRESURRECT_MAX定数も返却)

        public int _curEnergy;
        public int _missionId;
    }

    public class ResGetInfoEvent_ConquestMachUiArgs : EventArgs {

        public ResGetInfoEvent_ConquestMachUiArgs(int predictedSlotPatterId, List<int> cmCelingCountList, int missionDbId) {
            // Copies the ceiling count list only when it is not null, so a null argument gives an
            // empty list rather than an exception. The slot pattern id and mission id are stored
            // as given.
            _predictedSlotPatterId   = predictedSlotPatterId;
            _cmCelingCountList       = new List<int>();
            if (cmCelingCountList != null) {
                _cmCelingCountList.AddRange(cmCelingCountList);
            }
            _missionDbId = missionDbId;
        }

        public int _predictedSlotPatterId;
        public List<int> _cmCelingCountList;
        public int _missionDbId;
    }

    public class ResGetInfoEvent_TacticsMachUiArgs : EventArgs {
        /// <summary>
        /// Carries only the predicted slot pattern id, like the conquest variant but without
        /// ceiling counts or a mission id.
        /// </summary>
        public ResGetInfoEvent_TacticsMachUiArgs(int predictedSlotPatterId) {
            _predictedSlotPatterId = predictedSlotPatterId;
        }

        public int _predictedSlotPatterId;
    }    

    public class ResGetInfoEvent_RaidMachUiArgs : EventArgs {
        /// <summary>
        /// Has the same single-field shape as the tactics variant.
        /// </summary>
        public ResGetInfoEvent_RaidMachUiArgs(int predictedSlotPatterId) {
            _predictedSlotPatterId = predictedSlotPatterId;
        }

        public int _predictedSlotPatterId;
    }

    public class ResCommentDataEventArgs : EventArgs {
        /// <summary>
        /// The reset time is kept exactly as passed, so its kind and time zone come from the
        /// caller. The greeting message is a public field, unlike the other two values.
        /// </summary>
        public ResCommentDataEventArgs(bool getConspiracyPointToday, DateTime conspiracyPointResetDateTime, string playerGreetingMsg) {
            _getConspiracyPointToday     = getConspiracyPointToday;
            _conspiracyPointResetDateTime = conspiracyPointResetDateTime;
            _playerGreetingMsg           = playerGreetingMsg;
        }

        public bool _getConspiracyPointToday { get; private set; }
        public DateTime _conspiracyPointResetDateTime { get; private set; }
        public string _playerGreetingMsg;
    }

    public class ResLeaderInfoDataEventArgs : EventArgs {
        /// <summary>
        /// Carries the leader info object by reference.
        /// </summary>
        public ResLeaderInfoDataEventArgs(LeaderInfoCvData leaderInfoCvData) {
            _leaderInfoCvData = leaderInfoCvData;
        }

        public LeaderInfoCvData _leaderInfoCvData { get; private set; }
    }

    // 編成
    public class ResGetCurDeckEventArgs : EventArgs {
        /// <summary>
        /// Holds the current deck object by reference.
        /// </summary>
        public ResGetCurDeckEventArgs(DeckCvData curDeckCvData) {
            _curDeckCvData = curDeckCvData;
        }

        public DeckCvData _curDeckCvData { get; private set; }
    }

    public class ResDeckListEventArgs : EventArgs {
        /// <summary>
        /// Copies the deck list, so a null argument makes AddRange throw ArgumentNullException.
        /// </summary>
        public ResDeckListEventArgs(List<DeckCvData> deckCvDataList) {
            _deckCvDataList = new List<DeckCvData>();
            _deckCvDataList.AddRange(deckCvDataList);
        }

        public List<DeckCvData> _deckCvDataList { get; private set; }
    }

    public class ReqEditDeckDataEventArgs : EventArgs {
        /// <summary>
        /// Selects the deck to edit by index. The index is not checked against any deck count here.
        /// </summary>
        public ReqEditDeckDataEventArgs(int deckIndex) {
            _deckIndex = deckIndex;
        }

        public int _deckIndex { get; private set; }
    }

    public class ResEditDeckDataEventArgs : EventArgs {
        /// <summary>
        /// The deck is stored by reference, but the card list is copied. A null card list throws
        /// from AddRange.
        /// </summary>
        public ResEditDeckDataEventArgs(DeckCvData deckCvData, List<KaizinCardDataCv> kaizinCardDataCvList) {
            _deckCvData           = deckCvData;
            _kaizinCardDataCvList = new List<KaizinCardDataCv>();
            _kaizinCardDataCvList.AddRange(kaizinCardDataCvList);
        }

        public DeckCvData _deckCvData { get; private set; }
        public List<KaizinCardDataCv> _kaizinCardDataCvList { get; private set; }
    }

    public class ReqSetDeckEventArgs : EventArgs {
        /// <summary>
        /// Turns the array into a new List&lt;long&gt;, so later writes to the array do not show
        /// here. A null array throws ArgumentNullException.
        /// </summary>
        public ReqSetDeckEventArgs(int deckIndex, long[] kaizinCardNoList) {
            _deckIndex        = deckIndex;
            _kaizinCardNoList = new List<long>(kaizinCardNoList);
        }

        public int _deckIndex { get; private set; }
        public List<long> _kaizinCardNoList { get; private set;}
    }

    public class ReqCopyDeckEventArgs : EventArgs {
        /// <summary>
        /// Pairs the source deck index with the name for the copy.
        /// </summary>
        public ReqCopyDeckEventArgs(int deckIndex, string newDeckName) {
            _deckIndex   = deckIndex;
            _newDeckName = newDeckName;
        }

        public int _deckIndex { get; private set; }
        public string _newDeckName { get; private set; }
    }

    public class ResCopyDeckEventArgs : EventArgs {
        /// <summary>
        /// Reports the copy outcome as a ClientErrorCode.
        /// </summary>
        public ResCopyDeckEventArgs(ClientErrorCode errorCode) {
            _errorCode = errorCode;
        }

        public ClientErrorCode _errorCode { get; private set; }
    }

    public class ReqDeleteDeckEventArgs : EventArgs {
        /// <summary>
        /// Selects the deck to delete by index.
        /// </summary>
        public ReqDeleteDeckEventArgs(int deckIndex) {
            _deckIndex = deckIndex;
        }

        public int _deckIndex { get; private set; }
    }

    public class ReqChangeDeckNameEventArgs : EventArgs {
        /// <summary>
        /// The new name is stored as given. Empty strings are not rejected here.
        /// </summary>
        public ReqChangeDeckNameEventArgs(int deckIndex, string deckName) {
            _deckIndex = deckIndex;
            _deckName  = deckName;
        }

        public int _deckIndex { get; private set; }
        public string _deckName { get; private set; }
    }

    public class ReqUseDeckEventArgs : EventArgs {
        /// <summary>
        /// Selects by index which deck to use.
        /// </summary>
        public ReqUseDeckEventArgs(int deckIndex) {
            _deckIndex = deckIndex;
        }

        public int _deckIndex { get; private set; }        
    }

    // コメント
    public class ReqModifyGreetingMsgEventArgs : EventArgs {
        /// <summary>
        /// Carries the new greeting text unchanged.
        /// </summary>
        public ReqModifyGreetingMsgEventArgs(string greetingMsg) {
            _greetingMsg = greetingMsg;
        }

        public string _greetingMsg { get; private set; }
    }

    // DNA
    public class ResDnaSetEventArgs : EventArgs {
        /// <summary>
        /// Holds the DNA data object by reference.
        /// </summary>
        public ResDnaSetEventArgs(DnaCvData dnaCvData) {
            _dnaCvData = dnaCvData;
        }

        public DnaCvData _dnaCvData { get; private set; }
    }

    public class ReqSetTrapEventArgs : EventArgs {
        /// <summary>
        /// Carries the DNA code data for the trap being set.
        /// </summary>
        public ReqSetTrapEventArgs(DnaCodeCvData dnaCodeCvData) {
            _dnaCodeCvData = dnaCodeCvData;
        }

        public DnaCodeCvData _dnaCodeCvData { get; private set; }
    }

    public class ResSetTrapEventArgs : EventArgs {
        /// <summary>
        /// Returns the current trap count and the owned trap count as two separate values. Nothing
        /// here enforces any relation between them.
        /// </summary>
        public ResSetTrapEventArgs(int curTrapCount, int ownedTrapCount) {
            _curTrapCount   = curTrapCount;
            _ownedTrapCount = ownedTrapCount;
        }

        public int _curTrapCount { get; private set; }
        public int _ownedTrapCount { get; private set; }
    }

    public class ResTrapCountEventArgs : EventArgs {
        /// <summary>
        /// Carries only the owned trap count.
        /// </summary>
        public ResTrapCountEventArgs(int ownedTrapCount) {
            _ownedTrapCount = ownedTrapCount;
        }

        public int _ownedTrapCount { get; private set; }
    }

    // 改心カードコレクション
    public class ResKaizinCardCollectionDataEventArgs : EventArgs {
        /// <summary>
        /// Stores the caller's HashSet by reference, not a copy, so later additions or removals in
        /// that set are visible through this property.
        /// </summary>
        public ResKaizinCardCollectionDataEventArgs(HashSet<int> kaizinCardDbIdHashSet) {
            _kaizinCardDbIdHashSet = kaizinCardDbIdHashSet;
        }

        public HashSet<int> _kaizinCardDbIdHashSet { get; private set; }
    }

}
