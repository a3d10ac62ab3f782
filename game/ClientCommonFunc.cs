using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Client共通関数
/// </summary>
public class ClientCommonFunc
{
    // ランダム初期シード.
    static System.Random _random = new System.Random();
    /// <summary>
    /// Counter behind GetUniqueEnemyNo; it starts at 0 and is never reset here, so numbers are
    /// unique only within one run of the process.
    /// </summary>
    static long _enemyNo = 0;
    /// <summary>
    /// 範囲指定した整数の乱数を取得.
    /// </summary>
    /// <param name="   includedMinInt">The included minimum int.</param>
    /// <param name="   excludedMaxInt">The excluded max int.</param>
    /// <returns></returns>
    public static int    GetRandomInt    ( int includedMinInt, int excludedMaxInt ) // from, to
    {
        // The upper bound is exclusive, as in System.Random.Next: GetRandomInt(0, 3) yields 0, 1
        // or 2, and GetRandomInt(5, 5) yields 5.
        return _random.Next( includedMinInt, excludedMaxInt );
    }
    /// <summary>
    /// 0.0-1.0の範囲の乱数を取得
    /// </summary>
    /// <returns></returns>
    public static float GetRandomFloat()
    {
        // NextDouble gives a value in [0, 1), so callers that scale it by a maximum never quite
        // reach that maximum.
        return ( float )_random.NextDouble();
    }
    
    /// <summary>
    /// accProbList: 入力accProbList
    /// enableInvalidRandomIndex:
    ///     	trueの場合はprobList.Countが0でも-1が返ってくる可能性があります。
    ///     	Visual表示の場合はtrue、その他はfalseにして下さい。
    /// </summary>
    /// <param name="accProbList"></param>
    /// <param name="enableInvalidRandomIndex"></param>
    /// <returns></returns>
    public static int GetRandomIndex( List<float> accProbList, bool enableInvalidRandomIndex = false )
    {
        // -1 is the "nothing picked" result, returned for an empty list or when the roll lands
        // past every accumulated value.
        int idx         = -1;
        int probCnt = accProbList.Count;
        if ( probCnt == 0 ) {
            // Unity でも enableInvalidRandomIndex = false の時はここに来る。
            return idx;
        }

        // The list must already hold running totals in ascending order, for example weights 10,
        // 20, 30 passed as [10, 30, 60].
        float rand      = ClientCommonFunc.GetRandomFloat();
        float randProb  = 0f;   // 0 リソースは排出しない.
        if ( enableInvalidRandomIndex ) {
            // With the roll scaled to 100, any part of 100 beyond the last total yields -1. With
            // [10, 30, 60], a roll of 0.8 gives 80, no entry reaches it, and -1 comes back.
            randProb = rand * 100f; // 無効Indexが排出される選択は100％としておくと安全
        } else {
            float maxProb   = accProbList[ probCnt - 1 ];
            // Scaling by the last total makes every roll land on some entry. With [10, 30, 60] and
            // a roll of 0.4, randProb is 24.
            randProb        = rand * maxProb;
        }

        for( int i = 0; i < probCnt; ++i ) {
            float prob = accProbList[ i ];
            // The first total at or above the roll wins. For randProb 24 over [10, 30, 60], 10
            // fails and 30 passes, so index 1 is returned.
            if ( prob >= randProb ) {
                // ヒット!
                idx = i;
                break;
            }
        }
        
        return idx;
    }

    /// <summary>
    /// 確率が指定された順番の配列からkeyを乱数をして返します。
    /// </summary>
    public static int GetRandomKeyByProb(List<KeyValuePair<int, float>> probList
                                         , bool enableInvalidRandomIndex = false
                                        )
    {
        // Takes plain per-key weights, unlike the index version, and builds the running totals
        // itself while keeping the input order.
        List<KeyValuePair<int, float>> accProbList = new List<KeyValuePair<int, float>>();
        float accProbCnt = 0f;

        // 重み付けを作る。
        foreach ( KeyValuePair<int, float> data in probList )
        {
            accProbCnt += data.Value;
            // Keys [7:10, 8:20, 9:30] become [7:10, 8:30, 9:60].
            accProbList.Add( new KeyValuePair<int, float>( data.Key, accProbCnt ) );
        }

        // 乱数取得
        int resultKey       = -1;   // Default
        int accProbListCnt  = accProbList.Count;
        // Only an empty probList reaches this check, because the loop above adds one entry per
        // input element.
        if ( accProbListCnt == 0 ) {
            // Unity でも enableInvalidRandomIndex = false の時はここに来る。
            return resultKey;
        }

        float rand          = ClientCommonFunc.GetRandomFloat();
        float randProb      = 0f;   // 0 リソースは排出しない.
        if ( enableInvalidRandomIndex ) {
            // As in GetRandomIndex, totals below 100 leave the rest of the 0–100 range mapped to
            // the -1 default key.
            randProb = rand * 100f; // 無効Indexが排出される選択は100％としておくと安全
        } else {
            KeyValuePair<int, float> data = accProbList[ accProbListCnt - 1 ];
            float                    maxProb   = data.Value;
            randProb = rand * maxProb;
        }

        foreach( KeyValuePair<int, float> data in accProbList )
        {
            // The first accumulated value at or above the roll decides the key. With [7:10, 8:30,
            // 9:60] and randProb 24, key 8 is returned.
            if ( data.Value >= randProb ) {
                // ヒット!
                resultKey = data.Key;
                break;
            }
        }

        return resultKey;
    }

    /// <summary>
    /// 確率が指定された順番の配列からkeyを乱数をして返します。
    /// </summary>
    public static long GetRandomKeyByProb( List< KeyValuePair< long, float > > probList
                                           , bool enableInvalidRandomIndex = false
                                         )
    {
        // Same algorithm as the int-keyed overload, for long keys. The -1 default and the
        // 100-scaled mode behave the same way.
        List<KeyValuePair<long, float>> accProbList = new List<KeyValuePair<long, float>>();
        float accProbCnt = 0f;

        // 重み付けを作る。
        foreach ( KeyValuePair<long, float> data in probList ) {
            accProbCnt += data.Value;
            // Running totals keep input order, so a key listed earlier wins ties at a shared
            // boundary.
            accProbList.Add( new KeyValuePair<long, float>( data.Key, accProbCnt ) );
        }

        // 乱数取得
        long resultKey = -1; // Default
        int accProbListCnt = accProbList.Count;
        if ( accProbListCnt == 0 ) {
            // Unity でも enableInvalidRandomIndex = false の時はここに来る。
            return resultKey;
        }

        float rand = ClientCommonFunc.GetRandomFloat();
        float randProb = 0f; // 0 リソースは排出しない.
        if ( enableInvalidRandomIndex ) {
            // Scaling by 100 treats the weights as percentages; whatever they leave short of 100
            // returns -1.
            randProb = rand * 100f; // 無効Indexが排出される選択は100％としておくと安全
        } else {
            KeyValuePair<long, float> data = accProbList[ accProbListCnt - 1 ];
            float maxProb = data.Value;
            randProb = rand * maxProb;
        }

        foreach ( KeyValuePair<long, float> data in accProbList ) {
            if ( data.Value >= randProb ) {
                // ヒット!
                resultKey = data.Key;
                break;
            }
        }

        return resultKey;
    }

    /// <summary>
    /// accProbList: 入力accProbList
    /// includedMinInt: 入力includedMinInt
    /// excludedMaxInt: 入力excludedMaxInt
    /// </summary>
    public static int GetRandomIndex( List<int> accProbList, int includedMinInt, int excludedMaxInt )
    {
        int idx = -1;
        
        int probCnt = accProbList.Count;
        if ( probCnt == 0 ) {
            // Unity でも enableInvalidRandomIndex = false の時はここに来る。
            return idx;
        }
        
        // Unlike the float version, the roll range comes from the caller rather than from the last
        // total. If excludedMaxInt - 1 exceeds the last entry, the result can be -1.
        int randidx = ClientCommonFunc.GetRandomInt( includedMinInt, excludedMaxInt );
        for( int i = 0; i < probCnt; ++i ) {
            int prob = accProbList[ i ];
            // With totals [10, 30, 60] and range [1, 61), a roll of 30 picks index 1 and a roll of
            // 31 picks index 2.
            if ( prob >= randidx ) {
                // ヒット!
                idx = i;
                break;
            }
        }

        return idx;
    }

    public static long GetUniqueEnemyNo()
    {
        // Pre-increment, so the first call returns 1 and later calls return 2, 3 and so on.
        ++_enemyNo;
        return _enemyNo;
    }

    // シャッフル（フィッシャー–イェーツ式）
    static public void Shuffle( List<int> randomSlotIdList )
    {
        // Walks from the end: each position n swaps with a random position from 0 to n inclusive.
        // This makes every ordering equally likely and shuffles the list in place.
        int n = randomSlotIdList.Count;
        while ( n > 1 ) {
            n--;
            // n + 1 because GetRandomInt excludes its upper bound. Position n must be able to keep
            // its own element.
            int k = ClientCommonFunc.GetRandomInt( 0, n + 1 );
            int tmp = randomSlotIdList[ k ];
            randomSlotIdList[ k ] = randomSlotIdList[ n ];
            randomSlotIdList[ n ] = tmp;
        }
    }
    
    //==============================
    public static ClientErrorCode GetClientErrorCode( int errorCode )
    {
        // Codes 1 to 5 each map to a named error; every other code, 0 included, falls to the
        // default branch and yields NoError.
        ClientErrorCode ret = ClientErrorCode.InvalidFriend;
        switch ( errorCode )
        {
        case 1:
            ret = ClientErrorCode.AlreadyExists;
            break;
        
        case 2:
            ret = ClientErrorCode.InvalidAccountIdFormat;
            break;
        
        case 3:
            ret = ClientErrorCode.CannotCreateAccount;
            break;
        
        case 4:
            ret = ClientErrorCode.LockedUUID;
            break;
        
        case 5:
            ret = ClientErrorCode.NotUse;
            break;
        
        default:
            ret = ClientErrorCode.NoError;
            break;
        }
        
        return ret;
    }
    
    public static float ConvertColorIntToFloat(int colorValue)
    {
        // Scales a 0–255 channel to 0–1, for example 128 → about 0.502; only the upper end is
        // clamped, so 300 → 1.0.
        float ret = colorValue / 255.0f;
        if(ret > 1.0f)
            ret = 1.0f;
        
        return ret;
    }
    
    public static KeyValuePair<int, int> GetDictFirst(Dictionary<int, int> dict)
    {
        // An empty dictionary returns the (0, 0) pair, which a caller cannot tell apart from a
        // real entry with key 0 and value 0.
        KeyValuePair<int, int> retVal = new KeyValuePair<int, int>(0, 0);
        // "First" means first in Dictionary enumeration order, not the smallest key.
        foreach(KeyValuePair<int, int> pair in dict)
        {
            retVal = pair;
            break;
        }
        
        return retVal;
    }
    
    public static KeyValuePair<int, int> GetDictLast(Dictionary<int, int> dict)
    {
        KeyValuePair<int, int> retVal = new KeyValuePair<int, int>(0, 0);
        int index = 0;
        // Enumerates the whole dictionary to reach the entry at position Count - 1 in enumeration
        // order. An empty dictionary leaves the (0, 0) default.
        foreach(KeyValuePair<int, int> pair in dict)
        {
            if(index == dict.Count - 1)
            {
                retVal = pair;
                break;
            }
            index++;
        }
        
        return retVal;
    }
    
    public static int GetHeroEnemyDbId(int missionId)
    {
        MissionDbData dbData = MissionDbMgr.Instance.GetMissionDbData(missionId);
        // Reads the boss id straight from the mission DB record for the given mission id.
        return dbData.bossHeroEnemyId;
    }
    
    public static EnterRaidRoomResultErrorType GetEnterRaidRoomResultErrorType(int error)
    {
        // Error codes 0 and any unknown code give None; only 1 and 2 map to specific failures.
        EnterRaidRoomResultErrorType type = EnterRaidRoomResultErrorType.None;
        switch(error)
        {
        case 0:
            type = EnterRaidRoomResultErrorType.None;
            break;
        
        case 1:
            type = EnterRaidRoomResultErrorType.AlreadyClosed;
            break;
        
        case 2:
            type = EnterRaidRoomResultErrorType.Full;
            break;
        
        default:
            break;
        }
        
        return type;
    }
    
    public static RarityType GetRarityType(int rarityTypeInt)
    {
        // Codes 0 to 5 map in ascending rarity; anything else stays InvalidType.
        RarityType type = RarityType.InvalidType;
        switch(rarityTypeInt)
        {
        case 0:
            type = RarityType.Normal;
            break;
        
        case 1:
            type = RarityType.NormalPlus;
            break;
        
        case 2:
            type = RarityType.Rare;
            break;
        
        case 3:
            type = RarityType.RarePlus;
            break;
        
        case 4:
            type = RarityType.SuperRare;
            break;
        
        case 5:
            type = RarityType.SuperRarePlus;
            break;
        
        default:
            break;
        }
        
        return type;
    }
    
    public static int GetItemCategoryType(long itemDefId)
    {
        long divisionNumerics = 10000000;
        // Integer division keeps the digits above the lowest seven: item id 123456789 gives
        // category 12.
        int result = (int)(itemDefId / divisionNumerics);
        return result;
    }    

    public static int GetWorldNo(int id)
    {
        // The millions digit and above form the world number: mission id 9001234 gives world 9.
        int result = id / 1000000;
        return result;
    }

    public static int GetEventStageNo(int id)
    {
        int eventStageNumber = id - 9000000;
        // The lowest five digits decide the stage kind. 9002100 gives 2100, so 2 is returned;
        // 9001500 gives 1. Anything below 1000, such as 9000500, gives 9.
        eventStageNumber = id % 100000;

        if (eventStageNumber >= 2000)
        {
            return 2;
        }

        if (eventStageNumber >= 1000)
        {
            return 1;
        }

        return 9;
    }
    
    public static Entity.ContentType GetContentTypeByMissionDbId(int missionDbId)
    {
        Entity.ContentType type = Entity.ContentType.ScenarioMission;
        int worldNo = GetWorldNo(missionDbId);
        // Only world 9 ids are treated as event missions; any other world is a ScenarioMission.
        // For example, 9002100 gives GuerrillaMission and 3001000 stays ScenarioMission.
        if(worldNo == 9)
        {
            // GetEventStageNo returns 1, 2 or 9, and 9 lands in the final else as SecretMission.
            int eventNo = GetEventStageNo(missionDbId);
            if(eventNo == 1)
                type = Entity.ContentType.SecretMission;
            else if(eventNo == 2)
                type = Entity.ContentType.GuerrillaMission;
            else if(eventNo == 3)
                type = Entity.ContentType.DungeonMission;
            else
                type = Entity.ContentType.SecretMission;
        }
        
        return type;
    }

    public static string GetUrlPreFixByLangType()
    {
        // The prefix is fixed to "jpn" whatever the current language.
        string ret = "jpn";
        return ret;
    }

    public static string GetUrlPostFixByOsType()
    {
        string ret = String.Empty;
        // The postfix is fixed to "android" whatever the OS.
        ret = "android";
        return ret;
    }
    
    //ゲーム終了 各チャネル用
    public static void GameExit()
    {
        // Exiting is handed to the Android activity through the native bridge.
        UnityToAndroid.RalratiaActivityExit();
    }

    public static string GetMd5Hash(System.Security.Cryptography.MD5 md5Hash, string input)
    {
        // Hashes the UTF-8 bytes of the input, so the same text gives the same digest regardless
        // of platform string encoding.
        byte[] data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
        
        StringBuilder sBuilder = new StringBuilder();
        
        for (int i = 0; i < data.Length; i++)
        {
            // "x2" writes each byte as two lowercase hex digits. The 16 bytes of an MD5 digest
            // therefore give a 32-character string.
            sBuilder.Append(data[i].ToString("x2"));
        }
        return sBuilder.ToString();
    }

    public static Entity.CheckVersionParam GetCheckVersionParam()
    {
        int os = -1;
        // The os field is always sent as 0.
        os = 0;

        // The request gathers the client revision, the setup country as lang, the market, the
        // saved nation and the device UUID from the Android bridge.
        Entity.CheckVersionParam param = new Entity.CheckVersionParam()
                                                        {
                                                            clientRev   = ClientConstDataMgr.Instance._clientVer.MinorRevision,
                                                            lang        = ( int )ClientViewConst._setupData._country,
                                                            os          = os,
                                                            market      = ( int )ClientConstDataMgr.Instance._marketType,
                                                            nation      = SaveMgr.LoadNationType(),
                                                            uuid        = UnityToAndroid.getUUID(),
                                                        };

        return param;
    }

    public static System.DayOfWeek GetRbDayOfWeek()
    {
        System.DayOfWeek dayOfWeek;
        
        // When the debug setting controls the weekday, its value is returned without reading
        // server time.
        if (!RbDebug._setting._controlDayOfWeek)
        {
           System.DateTime dateTime = TimeMgr.GetCurServerDateTime();
           // Server time is converted to the nation's local time first, so the weekday matches the
           // player's region rather than the server's.
           dateTime = TimeMgr.GetNationDateTime(dateTime);
           dayOfWeek = dateTime.DayOfWeek;
        }
        else
        {
           dayOfWeek = RbDebug._setting._dayOfWeek;
        }
        
        return dayOfWeek;
    }
    
    public static CommonDefine.LangType GetSystemLangType(string locale)
    {
        CommonDefine.LangType langtype = CommonDefine.LangType.Eng;
        // An unrecognised locale falls to English; note that Korean, Chinese and German are mapped
        // here but then replaced below.
        if(locale == "ko_KR" || locale == "ko" || locale == "Korean")
            langtype = CommonDefine.LangType.Kor;
        else if(locale == "ja" || locale == "ja_JP" || locale == "Japanese")
            langtype = CommonDefine.LangType.Jpn;
        else if(locale == "zh_CN" || locale == "zh" || locale == "zh_CN" || locale == "SChinese")
            langtype = CommonDefine.LangType.Scn;
        else if(locale == "zh_TW" || locale == "TChinese")
            langtype = CommonDefine.LangType.Tcn;
        else if(locale == "en_GB" || locale == "en_US" || locale == "en_CA" || locale == "en" || locale == "English")
            langtype = CommonDefine.LangType.Eng;
        else if(locale == "de" || locale == "de_DE" || locale == "German")
            langtype = CommonDefine.LangType.Ger;
        else
            langtype = CommonDefine.LangType.Eng;
        
        // Only Japanese and English survive. Any other mapped language, such as "ko_KR" → Kor, is
        // replaced with Jpn.
        bool validation = langtype == CommonDefine.LangType.Jpn || langtype == CommonDefine.LangType.Eng;
        if(validation == false)
            langtype = CommonDefine.LangType.Jpn;

        return langtype;
    }
    
    public static string GetSystemLangTypeStr(CommonDefine.LangType lang)
    {
        string ret = string.Empty;
        // Each language maps to a caption key looked up in CapDbMgr; an unknown value uses the
        // English caption.
        if(lang == CommonDefine.LangType.Kor)
            ret = CapDbMgr.GetCap("lang_kor");
        else if(lang == CommonDefine.LangType.Jpn)
            ret = CapDbMgr.GetCap("lang_jpn");
        else if(lang == CommonDefine.LangType.Eng)
            ret = CapDbMgr.GetCap("lang_eng");
        else if(lang == CommonDefine.LangType.Tcn)
            ret = CapDbMgr.GetCap("lang_tch");
        else if(lang == CommonDefine.LangType.Scn)
            ret = CapDbMgr.GetCap("lang_sch");
        else if(lang == CommonDefine.LangType.Ger)
            ret = CapDbMgr.GetCap("lang_ger");
        else
            ret = CapDbMgr.GetCap("lang_eng");
        
        return ret;
    }
    
    public static int SetDefaultNationType(CommonDefine.LangType lang)
    {
        // Returns 2 for every lang argument.
        int ret = 2;

        return ret;
    }

    public static CommonDefine.LangType GetDefaultLangType(int nationType)
    {
        // Returns Jpn for every nationType.
        return CommonDefine.LangType.Jpn;
    }

    /// <summary>
    /// 透過対応版Material(UI用)を作成
    /// </summary>
    /// <param name="img"></param>
    /// <returns></returns>
    public static Material CreateTransparentColoresMaterial(Texture2D img)
    {
        // Shader.Find()
        // https://docs.unity3d.com/ja/530/ScriptReference/Shader.Find.html
        // シェーダーが見つからなかった場合は、ランタイムはシェーダーを自動的に見つけて、見つけた場所に応じて、以下の結果を返します。
        // エディター: シェーダーの Import 設定で (ビルド後もシェーダーが含まれるように) 'Keep Loaded' がチェックされている場合にのみ、シェーダーが見つかります。
        // プレイヤー: 同名のシェーダーが "Resources/Built-in shaders " リストに含まれている場合は、シェーダーはそのビルト イン シェーダーカウンターパートに解決されます。それ以外の場合は、null が使用されます。
        var shader = Shader.Find("Unlit/Transparent Colored");
        // The texture is applied to the new material's main texture, so the material draws the
        // given image with transparency.
        return new Material(shader) { mainTexture = img };
    }

    public static void GetAndroidEmireBankItemList()
    {
        // Android
        // 課金モジュールのGoogle_SERVERスタート時に、AとB時を行う。
        // 
        //  1. android上のGoogle Energyを使い、InAPP-itemの情報を要リング(期間保存X)
        //  2. 受け取った後、Dispatcherにアイテムリストを持つ
        //  3. それを使い、DBからアイテムの情報をもっていく。

        if (ClientViewConst._setting._empireBankDetail.Equals(string.Empty))
        {
            // Product registration only happens while the stored bank detail string is empty. Once
            // details are stored, the Android side is not asked again.
            List<ProductIdDbData> list = ProductIdDbMgr.Instance.GetProductIdData();

            foreach (ProductIdDbData data in list)
            {
                // Each product's id and Android product id are registered with the bridge before a
                // single detail request is made for all of them.
                UnityToAndroid.GoogleAddSkuItemList(data.id, data.android);
            }
            // Details are requested only after every product has been registered, so the query
            // covers the whole list.
            UnityToAndroid.GoogleGetItemDetail();
        }
    }

    public static bool IsMissionEvent()
    {
        bool eventOpen = false;
        // An event counts as open if either the daily mission or the event battle mission is open.
        bool isDailyOpen = ClCvCommonInterface.Instance._clCtrl.IsOpenDailyMission();
        bool isEventBattleOpen = ClCvCommonInterface.Instance._clCtrl.IsOpenEventBattleMission();

        if (isDailyOpen || isEventBattleOpen)
        {
            eventOpen = true;// 開催中
        }
        else
        {
            eventOpen = false;//　開催中ではない
        }

        return eventOpen;
    }

    //==============================
    // デッキ関連
    
    //------------------------------
    // 開始デッキ取得
    public static List<KaizinCardDataCv> GetUnaffectedKaizinCardList( KaizinCardDataCv selectedBaseKaizinCardDataCv )
    {       
        //カード全リストの取得        
        List<KaizinCardDataCv> allCardList = new List<KaizinCardDataCv>();
        // Fills allCardList with every card the card manager holds; the list below filters a copy
        // of it.
        ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.GetKaizinCardList(allCardList);

        // 影響のないカードのみに絞り込む
        List<KaizinCardDataCv> unaffectedKaizinCardList = new List<KaizinCardDataCv>();
        unaffectedKaizinCardList.AddRange( allCardList );
        
        List<KaizinCardDataCv> discardList = new List<KaizinCardDataCv>();
        bool isUnaffected = false;
        bool isSame       = false;
        // Despite its name, discardList collects the cards that pass both tests: not equipped,
        // linked, locked or supporter-typed, and not the selected base card.
        foreach( KaizinCardDataCv data in unaffectedKaizinCardList ) {

            // 影響のない改神カードの判定
            isUnaffected = ClientCommonFunc.CheckKaizinCardUnaffected( data );

            // 開始デッキと比較
            isSame = false;
            // The base card is matched by its _no, not by reference, so a different object with
            // the same number is also excluded.
            if ( selectedBaseKaizinCardDataCv._no == data._no ) {
                isSame       = true;
            }
            
            if ( !isUnaffected || isSame ) {
                // 選択できないデータ
            } else {
                discardList.Add( data );
            }
        }
        
        return discardList;
    }

    //------------------------------
    public static List<KaizinCardDataCv> GetAgreementCardListRarityType(List<KaizinCardDataCv> unaffectedKaizinCardList, UserConvenienceMode userConvenienceMode)
    {
        //選択しているレア度タイプの保存情報の読み込み
        SelectCardRarityTypeSaveData selectCardRarityTypeSaveData = SaveMgr.LoadSelectCardRarityType(userConvenienceMode);

        // レア度に一致したカードリスト
        List<KaizinCardDataCv> retList = new List<KaizinCardDataCv>();

        // A null save record makes every check fail, so the result is then an empty list.
        foreach (KaizinCardDataCv data in unaffectedKaizinCardList)
        {
            //レア度が一致しているのか?
            bool isMatch = CheckAgreementCardRarityTypeSaveData(data, selectCardRarityTypeSaveData);
            if (isMatch)
            {
                retList.Add(data);
            }
        }

        return retList;
    }

    //------------------------------
    // 選択しているレア度タイプの保存情報の読み込み
    static public bool CheckAgreementCardRarityTypeSaveData(KaizinCardDataCv kaizinCardDataCv, SelectCardRarityTypeSaveData selectCardRarityTypeSaveData)
    {
        bool validation = true;
        bool isMatch = false;
        // With no saved selection nothing matches, and the card is filtered out.
        if (selectCardRarityTypeSaveData == null)
        {
            return isMatch;
        }
        //改神カードDBデータを取得する
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);
        // The comparison uses the card's maximum rarity from the DB, not a current rarity.
        RarityType rarityType = ClientCommonFunc.GetRarityType(kaizinCardDbData.maxRarityType);
        bool importCalorie = selectCardRarityTypeSaveData._importCalorie;
        bool isMatchCheck = false;
        bool isNoimport = false;
        bool noImportStr = false;

        foreach (RarityTypeAndChecked rarityTypeAndChecked in selectCardRarityTypeSaveData._rarityTypeList)
        {   //セーブデータを1つ1つ回していく
            isMatchCheck = rarityTypeAndChecked._isChecked == validation;
            isNoimport = rarityTypeAndChecked._rarityType == rarityType;//レアリティがカードと同じか
            // A card whose _cost is 99 never matches while _importCalorie is off, because every
            // entry takes the empty first branch and the loop ends with isMatch false.
            noImportStr = kaizinCardDataCv._cost == 99;

            if (!importCalorie && noImportStr)
            {   //リストから非表示情報を持っているかつ、カロリー追加のオフ
                //表示しない
            }
            else if (isMatchCheck && isNoimport)
            {   //チェックされていて、改神カードと同じレアリティの場合
                isMatch = true;
                break;
            }
        }

        return isMatch;
    }       

    //------------------------------
    // ヴァニティカードで提供する改神カードリストに変える
    public static List<KaizinCardDataCv> SeparateAutoMatterialKaizinCardList( List<KaizinCardDataCv> targetKaizinCardList, int targetCalorie )
    {
        //カロリーが最大のカード（辞書リストにあるカードリストの中で）
        targetKaizinCardList.Sort( CompareKaizinCardListCalorie );

        // 素材としてセットされるリスト
        List<KaizinCardDataCv> retKaizinCardList = new List<KaizinCardDataCv>();

        // 与えられるカロリー
        int remainCalorie = targetCalorie;

        // 素材として与えられる最大数
        int count       = targetKaizinCardList.Count;        
        
        // Sorts targetKaizinCardList in place, highest calorie first, then fills greedily. With a
        // target of 100 and calories 60, 50 and 30, it takes 60 (40 left), skips 50 and takes 30
        // (10 left).
        for ( int i = 0; i < count; ++i ) {

            // 強化Lvが最小値より大きければ除外する
            int cardLv = targetKaizinCardList[ i ].GetLv();
            // Only cards at level 1 or lower are used as material; enhanced cards are skipped even
            // if they fit.
            if ( cardLv > 1 ) {
                continue;
            }

            // 獲得経験値を取得
            int calorie = ClientViewFunc.GetAcquiredCalByEnhance( targetKaizinCardList[ i ] );

            // 与えるカロリーが足りている
            if ( calorie <= remainCalorie ) {
                retKaizinCardList.Add( targetKaizinCardList[ i ] );
                remainCalorie -= calorie;
            }
        }

        return retKaizinCardList;
    }

    //------------------------------
    public static bool CheckKaizinCardUnaffected(KaizinCardDataCv kaizinCardDataCv)
    {
        bool ret = true;

        SupporterType supporterType;
        KaizinCardLockType lockType;
        bool isEquipped;
        bool isLinkedByDeck;
        bool isLock;

        supporterType   = kaizinCardDataCv._supporterType;
        lockType        = kaizinCardDataCv._lockType;
        isEquipped      = kaizinCardDataCv._isEquipped;
        isLinkedByDeck  = kaizinCardDataCv._isLinkedByDeck;
        isLock          = kaizinCardDataCv._isLock;

        // 装備中, デッキ縛り, ロック, サポーターカード
        if ( isEquipped
            || isLinkedByDeck
            || isLock
            || ( supporterType != SupporterType.None ) 
            || ( lockType != KaizinCardLockType.None )
            )
        {
            ret = false;
        }

        return ret;
    }

    //------------------------------
    // カロリー比較
    static private int CompareKaizinCardListCalorie(KaizinCardDataCv left, KaizinCardDataCv right)
    {
        int ret = 0;

        //カロリーで比較する場合は、カードの強化状態は加味しない
        int leftNo = ClientViewFunc.GetAcquiredCalByEnhance(left);
        int rightNo = ClientViewFunc.GetAcquiredCalByEnhance(right);

        // Larger calorie sorts first, giving descending order; equal values compare as 0, so their
        // relative order is not fixed by this comparer.
        if ( leftNo > rightNo )
        {
            ret = -1;
        }
        else if ( leftNo < rightNo )
        {
            ret = 1;
        }
        else
        {
            ret = 0;
        }

        return ret;
    }

    //======================================================
    public static Entity.CardDeckPool GetCurrentDeckPool()
    {
        //カードデッキ全体を取得
        Entity.CardDeckPool ret = new Entity.CardDeckPool();

        //リソースに保存されているデータを呼ぶ 
        Entity.CardDeckPool deckPool = ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.GetCardDeckPool();

        //リソースデータの読み込みが失敗していない場合
        int currentDeckIndex = -1;
        // currentDeckIndex keeps -1 unless the response callback has set it before the check
        // below; in that case the pool's stored activeDeck is used.
        CvEventMgr.SendReqCurrentDeckIndexEvent(null, (System.EventArgs resArg) =>
        {
            CvEventMgr.ResCurrentDeckIndex res = resArg as CvEventMgr.ResCurrentDeckIndex;
            currentDeckIndex = res._currentDeckIndex;
            return;
        });

        if( currentDeckIndex != -1 )
        {
            ret.activeDeck = currentDeckIndex;
            // Either way, the deck list is a new List over the same deck entries, so adding or
            // removing decks in the result leaves the manager's pool list untouched.
            ret.decks = new List<Entity.CardDeck>(deckPool.decks);
        }
        else
        {
            ret.activeDeck = deckPool.activeDeck;
            ret.decks = new List<Entity.CardDeck>(deckPool.decks);
        }

        return ret;
    }                
    
    //-------------------------------
    public static long[] GetEquipCardNoList( Entity.CardDeck cardDeck )
    {
        // カードデッキから敵没頭リスト
        long[] retCardNoList = new long[ 16 ];

        // エネミーに設定するカードデッキを作る
        // サポートカードのリストを取得
        List<long> supportCardNoList = new List<long>();
        ClCvCommonInterface.Instance._clCtrl._clientLogic._partsCardMgr.GetEquipPartCardNoList( supportCardNoList );

        // サポートカードのNoを追加
        int idx = 0; // リストへの追加インデックス
        // Missing support cards are padded with -1, and any beyond the fourth are dropped. Two
        // support cards give [s0, s1, -1, -1, ...].
        for ( int i = 0; i < 4; ++i ) {
            if ( i < supportCardNoList.Count ) {
                retCardNoList[ idx ] = supportCardNoList[ i ];
            } else {
                retCardNoList[ idx ] = -1L;
            }

            ++idx;
        }

        // メインカードのNoを追加
        for ( int i = 0; i < 12; ++i ) {
            if ( i < cardDeck.cards.Count ) {
                retCardNoList[ idx ] = cardDeck.cards[ i ];
            } else {
                retCardNoList[ idx ] = -1L;
            }

            ++idx;
        }

        return retCardNoList;
    }

    //=============================
    // ゴオーグル課金
    public static void GoogleBuyItem( string productId )
    {
        ClCvEventMgr.ReqCreatePayloadArgs reqCreatePayloadArgs = new ClCvEventMgr.ReqCreatePayloadArgs( productId );
        // A payload must be created first; the purchase is started only from the response
        // callback, with that payload passed to the Android side.
        ClCvEventMgr.SendReqCreatePayloadEvent( reqCreatePayloadArgs, ( System.EventArgs eventArgs ) => {
            ClCvEventMgr.ResCreatePayloadArgs args = eventArgs as ClCvEventMgr.ResCreatePayloadArgs;

            // Purchaseイベントを発行するためにActivity側に処理を渡す
            UnityToAndroid.GoogleBuyItem( productId, args._payLoad );
        } );
    }
}
