/*
 * Builds a registry of server error codes. Each public static ServerError field is created by the
 * ServerError constructor, which adds the new object to the shared ServerErrDic under its numeric
 * code, so declaring one more field is all it takes to register a code. The fields are initialized
 * in the order written when the class is first used, which is why the dictionary is declared
 * first. IsExistServerErrorCode then answers whether an int code is one of the registered ones.
 * Client-side codes are kept apart in ClientError, whose constructor fills a map from
 * ClientErrorCode to a string key, and _clientError holds one shared instance.
 */
using System.Collections.Generic;

//Note!! Changing this file, Also change Asset/Scripts/Common/ErrorDefine.cs
//First Change To Error.proto Then Change Var Names "capid" on ServerErrDic
public class ErrorDefine
{
    /// <summary>
    /// Must stay above every ServerError field. Static initializers run in the order written, so a
    /// dictionary declared after them would still be null when the first constructor calls Add, and
    /// the type initializer would throw.
    /// </summary>
    public static Dictionary<int, ServerError> ServerErrDic = new Dictionary<int, ServerError>();
    /// <summary>
    /// Pairs a numeric code with a string and a core flag. The object registers itself when it is
    /// built, so creating a second instance with an existing code fails.
    /// </summary>
    public class ServerError
    {
        public int _code;
        /// <summary>
        /// The text attached to the code; several codes can share one, as codes 47 and 48 do.
        /// </summary>
        public string _capId;
        /// <summary>
        /// Defaults to false and is set only where a field passes true; the true ones are not
        /// confined to the first group of fields.
        /// </summary>
        public bool _isCoreCap;

        /// <summary>
        /// Stores the three values and then adds this object to ServerErrDic. Dictionary.Add throws
        /// ArgumentException if the code is already present, so a duplicate code among the static
        /// fields stops ErrorDefine from initializing at all.
        /// </summary>
        public ServerError(int code, string capId, bool isCoreCap = false)
        {
            _code = code;
            _capId = capId;
            _isCoreCap = isCoreCap;
            // Runs after the fields are set, so the object is complete when it is stored.
            ServerErrDic.Add(code, this);
        }
    }   
    
    //Core Caps
    public static ServerError INVALID_ERROR_CODE = new ServerError( -1 , "network_error" , true ) ;        // 파생 네트워크 오류
    /// <summary>
    /// Code 0 is registered too, so a success code also passes IsExistServerErrorCode.
    /// </summary>
    public static ServerError ERROR_NONE = new ServerError( 0 , "no_error" , true ) ;
    public static ServerError UNKNOWN_ERROR = new ServerError( 1 , "unknown_error" , true ) ;
    public static ServerError UNHANDLED_EXCEPTION = new ServerError( 2 , "Unhandled exception" , true ) ;
    public static ServerError ELEMENT_NOT_FOUND = new ServerError( 3 , "element_not_found" , true ) ;
    public static ServerError ELEMENT_ALREADY_EXISTS = new ServerError( 4 , "element_already_exists" , true ) ;
    public static ServerError INVALID_URI_VARIABLE = new ServerError( 5 , "invalid_uri_variable" , true ) ;
    public static ServerError INVALID_REQUEST_CONTENT = new ServerError( 6 , "invalid_request_content" , true ) ;
    public static ServerError PLAYER_NOT_FOUND = new ServerError( 7 , "player_not_found" , true ) ;
    public static ServerError SERVICE_UNAVAILABLE = new ServerError( 8 , "service_unavailable" , true ) ;
    public static ServerError DATASTORE_FAILURE = new ServerError( 9 , "datastore_failure" , true ) ;
    public static ServerError WRONG_ACCOUNT_ID_FORMAT = new ServerError( 10 , "wrong_account_id_format" , true ) ;
    public static ServerError INVALID_REQUEST_PARAM = new ServerError( 11 , "invalid_request_param" , true ) ;
    /// <summary>
    /// From here most fields omit the third argument and get isCoreCap false by default; the ones
    /// that pass true explicitly are codes 16, 17, 19, 49, 53 and 54.
    /// </summary>
    public static ServerError NOT_ENOUGH_MISSION_COINS = new ServerError( 12 , "not_enough_mission_coins" ) ;
    public static ServerError NOT_ENOUGH_MONEY = new ServerError( 13 , "not_enough_money" ) ;
    public static ServerError NOT_ENOUGH_ENERGY = new ServerError( 14 , "not_enough_energy" ) ;
    public static ServerError CONSISTENCY_ERROR = new ServerError( 15 , "server_logic_error" ) ;
    public static ServerError INVALID_DATASHEET = new ServerError( 16 , "invalid_datasheet" , true ) ;
    public static ServerError INVALID_PARAM = new ServerError( 17 , "invalid_param" , true ) ;
    public static ServerError RESOURCE_FILE_LOAD_FAIL = new ServerError( 18 , "resource_file_load_fail" ) ;
    public static ServerError NOT_IMPLEMENTED = new ServerError( 19 , "not_implemented_yet" , true ) ;
    public static ServerError NOT_ENOUGH_STRIKEPOINT = new ServerError( 20 , "not_enough_strike_point" ) ;
    public static ServerError NOT_ENOUGH_CONSPIRACYPOINT = new ServerError( 21 , "not_enough_conspiracy_point" ) ;
    public static ServerError DNA_PIECE_NOT_FOUND = new ServerError( 22 , "dna_not_found" ) ;
    public static ServerError NOT_ENOUGH_EC = new ServerError( 23 , "not_enough_ec" ) ;
    public static ServerError WRONG_PLAYER_NAME_FORMAT = new ServerError( 24 , "wrong_player_name_format" ) ;
    public static ServerError GWT_SEND_FAIL = new ServerError( 25 , "GWTgwt_send_fail" ) ;
    public static ServerError INVALID_RAID_ROOM_ID = new ServerError( 26 , "invalid_raid_room_id" ) ;
    public static ServerError RAID_ROOM_ALREADY_JOINED = new ServerError( 27 , "you_have_already_joined" ) ;
    public static ServerError RAID_ROOM_NOT_CLOSED = new ServerError( 28 , "raid_room_has_not_closed" ) ;
    public static ServerError RAID_ROOM_NOT_OPENED = new ServerError( 29 , "raid_room_has_not_opened" ) ;
    public static ServerError INVALID_RAID_SERVER = new ServerError( 30 , "invalid_raid_server" ) ;
    public static ServerError RAID_ROOM_GOT_REWARDS_ALREADY = new ServerError( 31 , "youve_got_rewards_already" ) ;
    public static ServerError DNA_TRAPS_FULL = new ServerError( 32 , "dna_traps_are_full" ) ;
    public static ServerError CONDITION_NOT_MATCH = new ServerError( 33 , "condition_is_not_match" ) ;
    public static ServerError EVENT_NOT_STARTED = new ServerError( 34, "the_event_has_not_been_started" ) ;
    public static ServerError EVENT_FINISHED_OR_NO_EXISTS = new ServerError( 35, "the_event_has_finished_or_dont_exists" ) ;
    public static ServerError MY_FRIENDS_FULL = new ServerError( 36, "friendsfriends_are_full" ) ;
    public static ServerError OPP_FRIENDS_FULL = new ServerError( 37, "opponent_players_friends_are_full" ) ;
    public static ServerError INVALID_ITEM_CATEGORY = new ServerError (38, "invalid_item_category_no");
    public static ServerError DUPLICATED_ACTION = new ServerError (39, "action_get_duplicated") ;
    /// <summary>
    /// Codes jump from 39 to 42, and later to 47, 53, 57 and 60, so the numbering has gaps, and a
    /// number in a gap, such as 40, is not in ServerErrDic.
    /// </summary>
    public static ServerError NOT_ENOUGH_GACHA_TICKET = new ServerError (42, "not_enough_gacha_tickets" ) ;
    /// <summary>
    /// Codes 47 and 48 carry the same string, so the text alone cannot tell which of the two codes
    /// produced it.
    /// </summary>
    public static ServerError KAIZINCARD_INVENTORY_FULL = new ServerError( 47, "inventory_full_and_can_not_receive" );
    public static ServerError PARTSCARD_INVENTORY_FULL = new ServerError( 48, "inventory_full_and_can_not_receive" );
    public static ServerError SERVER_DOWN = new ServerError( 49, "server_is_under_maintenance_time" , true );
    public static ServerError AUTH_FAIL = new ServerError( 53, "failed_to_authenticate_user", true );
    public static ServerError SERVICE_PENDING = new ServerError( 54, "service_is_pending", true );
    public static ServerError INVALID_PURCHASE = new ServerError( 55, "invalid_purchase" );
    public static ServerError PURCHASE_EXCEED_LIMIT_COUNT = new ServerError( 56, "purchase_exceed_limit_of_count" );
    public static ServerError CONSPIRACY_POINT_FULL = new ServerError( 57, "exceeds_max_ally_point" );  
    public static ServerError DECKITEM_CANNOT_DELETED = new ServerError( 60, "deck_item_cannot_be_deleted" );
    public static ServerError INVALID_EVENT_GACHA_TICKET = new ServerError( 61, "invalid_event_gacha_ticket" );
    public static ServerError OVER_ENTER_COUNT = new ServerError( 62, "over_enter_count" );
    public static ServerError ALREADY_RECEIVE_REWARD_AGAIN = new ServerError( 63, "already_receive_reward_again" );

    /// <summary>
    /// Holds client-side error strings keyed by ClientErrorCode. The map is an instance field
    /// filled in the constructor, so every new ClientError builds its own copy.
    /// </summary>
    public class ClientError
    {
        public Dictionary<ClientErrorCode, string> _dic = new Dictionary<ClientErrorCode, string>();
        /// <summary>
        /// Adds one entry per code; repeating a key value would make Dictionary.Add throw and the
        /// constructor fail.
        /// </summary>
        public ClientError()
        {
            _dic.Add(ClientErrorCode.NotExistAccount, "not_exist_account");                 // no rejetall
            _dic.Add(ClientErrorCode.AlreadyExists, "already_exist_account_id");            // error
            _dic.Add(ClientErrorCode.InvalidAccountIdFormat, "invalid_account_id_format");  // error
            _dic.Add(ClientErrorCode.CannotCreateAccount, "cannot_create_account");         // error
            _dic.Add(ClientErrorCode.LockedUUID, "lockeduuid_create_account");              // error
            _dic.Add(ClientErrorCode.NotUse, "not_use_create_account");                     // error
            _dic.Add(ClientErrorCode.AccountNotFound, "account_not_found");              // error
            _dic.Add(ClientErrorCode.BlockedAccount, "blocked_account");                // error
            _dic.Add(ClientErrorCode.OldAccount, "old_account");                         // error
            _dic.Add(ClientErrorCode.InvalidClientVersion, "invalid_client_version");       // error
            _dic.Add(ClientErrorCode.InvalidPasswd, "invalid_passwd");                      // error
            // Some strings here also appear in server entries, such as not_enough_money (code 13)
            // and not_enough_gacha_tickets (code 42), but the two dictionaries are filled
            // independently.
            _dic.Add(ClientErrorCode.NotEnoughMoney, "not_enough_money");                   // no rejetall 돈없음
            _dic.Add(ClientErrorCode.NotEnoughEnergy, "not_enough_energy");                 // no rejetall 에너지 없음
            _dic.Add(ClientErrorCode.NotEnoughBattleEnergy, "not_enough_be");              // no rejetall 배틀에너지 없음
            _dic.Add(ClientErrorCode.NotEnoughItem, "not_enough_item");                     // no rejetall
            _dic.Add(ClientErrorCode.NotExistRaidReward, "not_exist_raid_reward");         // error
            _dic.Add(ClientErrorCode.MyFriendsIsFull, "my_friend_is_full");                 // no rejetall
            _dic.Add(ClientErrorCode.TargetFriendsIsFull, "target_friend_is_full");         // no rejetall
            _dic.Add(ClientErrorCode.AlreadyMyFriend, "already_my_friend");                 // no rejetall
            _dic.Add(ClientErrorCode.InvalidFriend, "invalid_friend");                      // no rejetall
            _dic.Add(ClientErrorCode.NotEnoughSlot, "not_enough_slot");                     // 자리없음
            _dic.Add(ClientErrorCode.OverMaxKaizinCard, "over_max_kaizincard");             // no rejetall
            _dic.Add(ClientErrorCode.CannotRequestFriendToSelf, "cannot_request_friend_to_self");       // no rejetall
            _dic.Add(ClientErrorCode.SentRequestFriendAlready, "sent_request_friend_already");           // 이미 친구요청을 보냈음.
            _dic.Add(ClientErrorCode.InvalidRequestFriendTarget, "invalid_request_friend_target");       // 친구요청을 잘못보냄.
            _dic.Add(ClientErrorCode.AlreadyEnergyIsFull, "already_energy_is_full");       // 이미 에너지 만땅
            _dic.Add(ClientErrorCode.AlreadyBattleEnergyIsFull, "already_battle_energy_is_Full");       // 이미 배틀에너지 만땅
            _dic.Add(ClientErrorCode.DuplicatedDeckName, "duplicated_deck_name");   // 이미 사용중인 좌우명
            _dic.Add(ClientErrorCode.NameAlreadyExists, "name_already_exists"); // 유저명 중복
            _dic.Add(ClientErrorCode.InvalidInviteCode, "invite_code_error"); // 초대 코드 오류
            _dic.Add(ClientErrorCode.MigratedAccount, "migrated_account"); // 서버 이전됨
            _dic.Add(ClientErrorCode.NotFoundTarget, "not_found_target"); // 대상이 없음
            _dic.Add(ClientErrorCode.GachaBoxShortage, "gacha_box_shortage"); // 가챠에 카드가 부족
            _dic.Add(ClientErrorCode.GachaNotReady, "gacha_not_ready"); // 아직 가챠할 수 없음.
            _dic.Add(ClientErrorCode.NotEnoughGachaTicket, "not_enough_gacha_tickets"); // 가챠 티켓이 부족.
            _dic.Add(ClientErrorCode.GachaTooBusy, "gacha_too_busy"); // 현재 가챠가 혼잡하니 잠시후 시도
        }
    }
    /// <summary>
    /// Created during static initialization along with the server fields, so its map is ready once
    /// ErrorDefine is in use.
    /// </summary>
    public static ClientError _clientError = new ClientError();

    /// <summary>
    /// Reading ServerErrDic here first runs ErrorDefine's static initializers, so every field above
    /// is registered before the lookup; for example, 13 returns true and 40 returns false.
    /// </summary>
    public static bool IsExistServerErrorCode(int errorCode)
    {
        if (ServerErrDic.ContainsKey(errorCode))
            return true;
        return false;
    }
}
