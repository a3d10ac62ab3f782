using UnityEngine;
using System.Collections.Generic;

#if !UNITY_ANDROID || UNITY_EDITOR
using System.Runtime.InteropServices;
#endif

using JsonFx.Json;

/// <summary>
/// Save mgr.
/// </summary>
public static class SaveMgr
{
	/// <summary>
	///ミッションのセーブキー.
	/// </summary>
	private const string MissionSaveKey								= "mission_save";

	private const string BattleSaveKey								= "battle_save";

	private const string DefeatedAcdBattleKey					= "defeat_acd_battle";

	private const string OpenedBattleNewbieHelperKey			= "opened_battle_newbie_helper";

	/// <summary>
	/// 最後に選択したミッションモード.
	/// </summary>
	private const string LastSelectedMissionMode					= "last_selected_mission_mode_{0}";

	private static string seVolumeFormat							= "sevolume";
	private static string bgmVolumeFormat							= "bgmvolume";
	private static string vibrateStateFormat						= "vibratestate";
	private static string PushStateFormat							= "pushstate";
	private static string language 							    	= "language";
	private static string prevServerClock							= "prevserverclock";
	private static string bundleVersionKey							= "bundle_version";

	private static string activatedDnaSetDbIdFormat					= "activated_dna_set_db_id";

	private static string playerKeyFormat 							= "player_{0}";
	private static string encounterFriendKeyFormat					= "encounter_{0}";

	private static string LastSeenMsgSentTimeKey						= "last_seen_msg_sent_time";

	private static string accountTypeFormat 						= "acounttype";
	private static string deviceToken 								= "deviceToken";
	private static string accountIdKey 								= "account_id";
	private static string passwordKey 								= "password";

	private static string AllOutAttackValueKey						= "all_out_attack_gauge"; //オールアウトアタック用ゲージ

	private static string ReviewPopupConfirmKey						= "review_popup_confirm"; //レビューポップアップ確認

	private static string AppFirstStartValueKey						= "app_first_start"; //初回起動

	private static string NationTypeValue							= "nation_type"; //国籍

	private static string KaizinCardLockListKey						= "lock_kaizin_card_list";//ロックされた凱心リスト

	private static string BattleMissionSaveKey						= "battle_mission_save"; //戦闘セーブ情報

	private static string AutoModeSaveKey							= "auto_mode";		//設定の自動スピード

	private static string SelectCardRarityTypeEnhanceKey			= "select_card_rarity_type_enhance";
	private static string SelectCardRarityTypeSellKey				= "select_card_rarity_type_sell";
	private static string SelectCardRarityTypeBreakKey				= "select_card_rarity_type_break";
		                                                
	/// <summary>
    /// Gets天井回数.
    /// </summary>
    public static int GetCeilingCount(string key)
    {
        if (RbPlayerPrefs.HasKey(key))
            return RbPlayerPrefs.GetInt(key);
        return 0;
    }
    /// <summary>
    /// 天井回数のセーブ.
    /// </summary>
    public static void SaveCeilingCount(string key, int ceilingCount)
    {
        RbPlayerPrefs.SetInt(key, ceilingCount);
    }

	/// <summary>
	/// 最後に選択したミッションモードの取得.
	/// </summary>
	/// <returns> GameDefine.DungeonModeType </returns>
	public static int GetLastSelectedMissionMode(int missionId)
	{
		string key = string.Format(LastSelectedMissionMode, missionId);
		if (RbPlayerPrefs.HasKey(key)) {
			return RbPlayerPrefs.GetInt(key);
		}
		
		return -1;
	}
	
	/// <summary>
	/// 最後に選択したミッションモードのセーブ.
	/// </summary>
	/// <param name = "lastSelectedMissionMode"> 最後に選択したミッションモード </param>
	public static void SaveLastSelectedMissionMode(int missionId, int lastSelectedMissionMode)
	{
		string key = string.Format(LastSelectedMissionMode, missionId);
		RbPlayerPrefs.SetInt(key, lastSelectedMissionMode);
	}

	/// <summary>
	/// 見たことのあるメッセージやフレンドの情報をそれぞれ保持するクラスでそれらIDに対応するキーを拾います.
	/// </summary>
	/// <returns><c>true</c>, if saved id was ised, <c>false</c> otherwise.</returns>
	/// <param name="saveIdType"> 保存するID情報の種類 </param>
	/// <param name="id"> ID </param>
	public static bool IsSavedId(SaveIdType saveIdType, long id)
	{
		string keyFormat = GetKeyFormat(saveIdType);
		string key = string.Format(keyFormat, id);

		bool isSaved = RbPlayerPrefs.HasKey(key);

		return isSaved;
	}
	
	/// <summary>
	/// IDを保存する.
	/// </summary>
	/// <param name="saveIdType"> 保存するIDの種類. </param>
	/// <param name="Id"> 保存したいID </param>
	public static void SaveId(SaveIdType saveIdType, long Id)
	{
		string keyFormat = GetKeyFormat(saveIdType);
		string key = string.Format(keyFormat, Id);

		RbPlayerPrefs.SetInt(key, 1);
	}

	/// <summary>
	/// 保存したIDを削除する.
	/// </summary>
	/// <param name="saveIdType"> 削除するIDの種類. </param>
	/// <param name="Id"> 削除したいID </param>
	public static void DeleteId(SaveIdType saveIdType, long Id)
	{
		string keyFormat = GetKeyFormat(saveIdType);
		string key = string.Format(keyFormat, Id);

		RbPlayerPrefs.DeleteKey(key);
	}

	/// <summary> サーバークロックロード </summary>
	public static string LoadServerClock()
	{
		string serverClock = string.Empty;
		if(RbPlayerPrefs.HasKey(prevServerClock))
		{
			serverClock = RbPlayerPrefs.GetString(prevServerClock);
		}
		else
		{
			serverClock = string.Empty;
		}

		return serverClock;
	}
	
	/// <summary> サーバークロックセーブ </summary>
	public static void SaveServerClock(string ServerClock)
	{
		//-- ファイルへの書き込み
		RbPlayerPrefs.SetString(prevServerClock, ServerClock);
		
		//-- データファイルに保存
		SaveToDisk();
	}

	/// <summary> 言語ロード </summary>
	public static CommonDefine.LangType LoadLanguage()
	{
		CommonDefine.LangType Language = CommonDefine.LangType.Eng;
		if(RbPlayerPrefs.HasKey(language))
		{
			Language = ClientCommonFunc.GetSystemLangType(RbPlayerPrefs.GetString(language));
		}
		else
		{
			Language = ClientCommonFunc.GetSystemLangType(UnityToAndroid.getLanguage());
		}

		SaveLanguage(Language);

		return Language;
	}
	
	/// <summary> 言語セーブ </summary>
	public static void SaveLanguage(CommonDefine.LangType Language)
	{
		if(Language == CommonDefine.LangType.Kor)
		{
			RbPlayerPrefs.SetString(language, SystemLanguage.Korean.ToString());
		}
		else if(Language == CommonDefine.LangType.Jpn)
		{
			RbPlayerPrefs.SetString(language, SystemLanguage.Japanese.ToString());
		}
		else if(Language == CommonDefine.LangType.Eng)
		{
			RbPlayerPrefs.SetString(language, SystemLanguage.English.ToString());
		}
		else if(Language == CommonDefine.LangType.Tcn)
		{
			RbPlayerPrefs.SetString(language, "TChinese");
		}
		else if(Language == CommonDefine.LangType.Scn)
		{
			RbPlayerPrefs.SetString(language, "SChinese");
		}
		else if(Language == CommonDefine.LangType.Ger)
		{
			RbPlayerPrefs.SetString(language, SystemLanguage.German.ToString());
		}else{
			RbPlayerPrefs.SetString(language, SystemLanguage.English.ToString());
		}

		//-- データファイルに保存
		SaveToDisk();
	}
	
	/// <summary>
	/// The seVolume Load.
	/// SE音を何にしていたか
	/// </summary>
	public static int LoadSeVolume()
	{
		int SeVolume = -1;
		if(RbPlayerPrefs.HasKey(seVolumeFormat))
		{
			SeVolume = RbPlayerPrefs.GetInt(seVolumeFormat);
		}
		else
		{
			SeVolume = 3;
		}

		return SeVolume;
	}

	/// <summary>
	/// Save seVolume.
	/// </summary>
	/// <param name = "seVolume"> SE Volume. </param>
	public static void SaveSeVolume(int seVolume)
	{
		RbPlayerPrefs.SetInt(seVolumeFormat, seVolume);
		
		//-- データファイルに保存
		SaveToDisk();
	}
	
	/// <summary>
	/// The bgmVolume Load.
	/// BGM音を何にしていたか
	/// </summary>
	public static int LoadBgmVolume()
	{
		int BgmVolume = -1;
		if(RbPlayerPrefs.HasKey(bgmVolumeFormat))
		{
			BgmVolume = RbPlayerPrefs.GetInt(bgmVolumeFormat);
		}
		else
		{
			BgmVolume = 3;
		}

		return BgmVolume;
	}

	/// <summary>
	/// Save bgmVolume.
	/// </summary>
	/// <param name = "BgmVolume"> BGM Volume. </param>
	public static void SaveBgmVolume(int BgmVolume)
	{
		RbPlayerPrefs.SetInt(bgmVolumeFormat, BgmVolume);

		//-- データファイルに保存
		SaveToDisk();
	}

	/// <summary>
	/// Save vibrateState.
	/// バイブレーション設定
	/// </summary>
	/// <param name = "VibrateState"> バイブレーション設定 </param>
	public static void SaveVibrateState(int VibrateState)
	{
		RbPlayerPrefs.SetInt(vibrateStateFormat, VibrateState);
		
		//-- データファイルに保存
		SaveToDisk();
	}
	
	/// <summary>
	/// バイブレーション設定.
	/// バイブレーション設定を取得
	/// </summary>
	public static int LoadVibrateState()
	{
		int VibrateState = -1;
		if(RbPlayerPrefs.HasKey(vibrateStateFormat))
		{
			VibrateState = RbPlayerPrefs.GetInt(vibrateStateFormat);
		}
		else
		{
			VibrateState = 1;
		}

		return VibrateState;
	}

	/// <summary>
	/// Save PushState.
	/// プッシュ通知設定
	/// </summary>
	/// <param name = "PushState"> プッシュ通知設定 </param>
	public static void SavePushState(int PushState)
	{
		RbPlayerPrefs.SetInt(PushStateFormat, PushState);
		
		//-- データファイルに保存
		SaveToDisk();
	}
	
	/// <summary>
	/// プッシュ通知設定.
	/// プッシュ通知設定を取得
	/// </summary>
	public static int LoadPushState()
	{
		int result = -1;
		if(RbPlayerPrefs.HasKey(PushStateFormat))
		{
			result = RbPlayerPrefs.GetInt(PushStateFormat);
		}
		else
		{
			result = 1;
		}

		return result;
	}

	/// <summary>
	/// Save AccountId.
	/// AccountId
	/// </summary>
	/// <param name = "accountId"> AccountId </param>
	public static void SaveAccountId(string accountId)
	{
		RbPlayerPrefs.SetString(accountIdKey, accountId);

		//-- データファイルに保存
		SaveToDisk();
	}

	/// <summary>
	/// AccountId.
	/// AccountId取得
	/// </summary>
	public static string LoadAccountId()
	{
		if(RbPlayerPrefs.HasKey(accountIdKey))
		{
			return RbPlayerPrefs.GetString(accountIdKey);
		}

		return string.Empty;
	}

	/// <summary>
	/// Save Password.
	/// Password
	/// </summary>
	/// <param name = "password"> Password </param>
	public static void SavePassword(string password)
	{
		if (password != null)
		{
			RbPlayerPrefs.SetString(passwordKey, password);
			
			//-- データファイルに保存
			SaveToDisk();
		}
	}
	
	/// <summary>
	/// Password.
	/// Password取得
	/// </summary>
	public static string LoadPassword()
	{
		if(RbPlayerPrefs.HasKey(passwordKey))
		{
			return RbPlayerPrefs.GetString(passwordKey);
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Gets a value indicating whether this instance is exist acount identifier.
	/// </summary>
	/// <value><c>true</c> if this instance is exist acount identifier; otherwise, <c>false</c>.</value>
	public static bool IsExistAccountId()
	{
		return RbPlayerPrefs.HasKey(accountIdKey);
	}

	/// <summary>
	/// BundleVersionのSave.
	/// </summary>
	public static void SaveBundleVersion(int bundleVersion)
	{
		RbPlayerPrefs.SetInt(bundleVersionKey, bundleVersion);
		
		//-- データファイルに保存
		SaveToDisk();
	}

	/// <summary>
	/// BundleVersionの読み込み
	/// </summary>
	public static int LoadBundleVersion()
	{
		if(RbPlayerPrefs.HasKey(bundleVersionKey))
		{
			return RbPlayerPrefs.GetInt(bundleVersionKey);
		}
		
		return -1;
	}

	/// <summary>
	/// Gets a value indicating whether the bundle version is saved.
	/// </summary>
	/// <value><c>true</c> if the bundle version is saved; otherwise, <c>false</c>.</value>
	public static bool IsExistBundleVersion()
	{
		return RbPlayerPrefs.HasKey(bundleVersionKey);
	}

	/// <summary>
	/// BundleVersionのセーブ情報をクリアする
	/// </summary>
	public static void ClearBundleVersion()
	{
		RbPlayerPrefs.DeleteKey(bundleVersionKey);
	}

	/// <summary>
	/// The acounttype.
	/// </summary>
	/// <param name="type"> Type.</param>
	public static void SaveAccountType(int type)
	{
		RbPlayerPrefs.SetInt(accountTypeFormat, type);
		RbPlayerPrefs.Save();
	}
	
	/// <summary>
	/// Loads the acount type.
	/// </summary>
	/// <returns>The acount type.</returns>
	public static int LoadAccountType()
	{
		if(RbPlayerPrefs.HasKey(accountTypeFormat))
		{
			return RbPlayerPrefs.GetInt(accountTypeFormat);
		}
		
		return -1;
	}

	/// <summary>
	/// Saves the device token.
	/// </summary>
	/// <param name="token">端末IDトークン.</param>
	public static void SaveDeviceToken(string token)
	{
		RbPlayerPrefs.SetString(deviceToken, token);
		SaveToDisk();
	}
	
	/// <summary>
	/// Loads the device token.
	/// </summary>
	/// <returns>The device token.</returns>
	public static string LoadDeviceToken()
	{
		if(RbPlayerPrefs.HasKey(deviceToken))
		{
			return RbPlayerPrefs.GetString(deviceToken);
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Save activated dna set db identifier.
	/// </summary>
	/// <param name = "activatedDnaSetDbId"> 設置してある価値観判断書のDB_ID. </param>
	public static void SaveActivatedDnaSetDbId(int activatedDnaSetDbId)
	{
		RbPlayerPrefs.SetInt(activatedDnaSetDbIdFormat, activatedDnaSetDbId);
		
		//-- データファイルに保存
		SaveToDisk();
	}
	
	/// <summary>
	/// Load activated dna set db identifier.
	/// </summary>
	/// <returns>The activated dna set db identifier.</returns>
	public static int LoadActivatedDnaSetDbId()
	{
		int activatedDnaSetDbId = -1;
		if(RbPlayerPrefs.HasKey(activatedDnaSetDbIdFormat))
		{
			activatedDnaSetDbId = RbPlayerPrefs.GetInt(activatedDnaSetDbIdFormat);
		}
		
		return activatedDnaSetDbId;
	}

	/// <summary>
	/// Saves the last seen message sent time.
	/// </summary>
	/// <param name="msgSendTime">Message sent time.</param>
	public static void SaveLastSeenMsgSentTime(long msgSendTime)
	{
		SaveObj(LastSeenMsgSentTimeKey, msgSendTime);
	}
	
	/// <summary>
	/// Loads the last seen message sent time.
	/// </summary>
	/// <returns>The last seen message sent time.</returns>
	public static long LoadLastSeenMsgSentTime()
	{
		long lastMsgSendTime = 0;
		if(RbPlayerPrefs.HasKey(LastSeenMsgSentTimeKey))
		{
			object saveData = LoadObj(LastSeenMsgSentTimeKey);
			lastMsgSendTime = JsonFx.Json.JsonReader.CoerceType<long>(saveData);
		}
		
		return lastMsgSendTime;
	}

	/// <summary>
	/// Saves the mission.
	/// </summary>
	/// <param name="inGameSaveData">In game save data.</param>
	public static void SaveMission(InGameSaveData inGameSaveData)
	{
		SaveObj(MissionSaveKey, inGameSaveData);
	}

	/// <summary>
	/// Loads the mission.
	/// </summary>
	/// <returns>The mission.</returns>
	public static InGameSaveData LoadMission()
	{
		InGameSaveData instance = null;
		if (RbPlayerPrefs.HasKey(MissionSaveKey, false))
		{
			object saveData = LoadObj(MissionSaveKey);
			instance = JsonFx.Json.JsonReader.CoerceType<InGameSaveData>(saveData);
		}

		return instance;
	}

	/// <summary>
	/// Clears the mission save data.
	/// </summary>
	public static void ClearMissionSaveData()
	{
		RbPlayerPrefs.DeleteKey(MissionSaveKey);
	}

  /// <summary>
  /// Saves the battle.
  /// </summary>
  /// <param name="battleSaveData">Battle save data.</param>
  public static void SaveBattle(BattleSaveData battleSaveData)
  {
    SaveObj(BattleSaveKey, battleSaveData);
  }

  /// <summary>
  /// Loads the battle.
  /// </summary>
  /// <returns>The battle.</returns>
  public static BattleSaveData LoadBattle()
  {
    BattleSaveData instance = null;
    if (RbPlayerPrefs.HasKey(BattleSaveKey))
    {
      object saveData = LoadObj(BattleSaveKey);
      instance = JsonFx.Json.JsonReader.CoerceType<BattleSaveData>(saveData);
    }

    return instance;
  }


  /// <summary>
  /// Clears the battle save data.
  /// </summary>
  public static void ClearBattleSaveData()
  {
    RbPlayerPrefs.DeleteKey(BattleSaveKey);
  }

	/// <summary>
	/// Determines if is saved defeat acd battle.
	/// </summary>
	/// <returns><c>true</c> if is saved defeat acd battle.</returns>
	public static bool IsSavedDefeatAcdBattle()
	{
		return RbPlayerPrefs.HasKey(DefeatedAcdBattleKey);
	}
	
	/// <summary>
	/// Save defeat acd battle.
	/// </summary>
	public static void SaveDefeatAcdBattle()
	{
		RbPlayerPrefs.SetInt(DefeatedAcdBattleKey, 0);
		SaveToDisk();
	}
	
	/// <summary>
	/// Determines if is saved open battle newbie helper key.
	/// </summary>
	/// <returns><c>true</c> if is saved open battle newbie helper key.</returns>
	public static bool IsSavedOpenBattleNewbieHelperKey()
	{
		return RbPlayerPrefs.HasKey(OpenedBattleNewbieHelperKey);
	}
	
	/// <summary>
	/// Save open battle newbie helper key.
	/// </summary>
	public static void SaveOpenBattleNewbieHelperKey()
	{
		RbPlayerPrefs.SetInt(OpenedBattleNewbieHelperKey, 0);
		SaveToDisk();
	}
	
	
	/// <summary>
	/// Determines if is saved all out attack value.
	/// </summary>
	/// <returns><c>true</c> if is saved all out attack value.</returns>
	public static bool IsSavedAllOutAttackValue()
	{
		return RbPlayerPrefs.HasKey(AllOutAttackValueKey);
	}

	/// <summary>
	/// Loads the AllOutAttackValue.
	/// </summary>
	public static float LoadAllOutAttackValue()
	{
		return RbPlayerPrefs.GetFloat(AllOutAttackValueKey);
	}
	
	/// <summary>
	/// Saves the AllOutAttackValue.
	/// </summary>
	/// <param name="allOutAttackValue">All out attack value.</param>
	public static void SaveAllOutAttackValue(float allOutAttackValue)
	{
		RbPlayerPrefs.SetFloat(AllOutAttackValueKey, allOutAttackValue);
		SaveToDisk();
	}

	/// <summary>
	/// Determines if is saved review popup confirm.
	/// </summary>
	/// <returns><c>true</c> if is saved review popup confirm.</returns>
	public static bool IsSavedReviewPopupConfirmKey()
	{
		return RbPlayerPrefs.HasKey (ReviewPopupConfirmKey);
	}
	
	/// <summary>
	/// Saves the review popup confirm key.
	/// </summary>
	public static void SaveReviewPopupConfirmKey()
	{
		RbPlayerPrefs.SetInt (ReviewPopupConfirmKey, 0);
		SaveToDisk();
	}

	/// <summary>
	/// Determines if is saved app first start.
	/// </summary>
	/// <returns><c>true</c> if is saved app first start.</returns>
	public static bool IsSavedAppFirstStart()
	{
		return RbPlayerPrefs.HasKey (AppFirstStartValueKey);
	}
	
	/// <summary>
	/// Loads the app first start value.
	/// </summary>
	/// <returns>The app first start value.</returns>
	public static int LoadAppFirstStartValue()
	{
		return RbPlayerPrefs.GetInt (AppFirstStartValueKey);
	}

	/// <summary>
	/// Saves the app first start value.
	/// </summary>
	/// <param name="appFirstStartValue">App first start value.</param>
	public static void SaveAppFirstStartValue(int appFirstStartValue)
	{
		RbPlayerPrefs.SetInt (AppFirstStartValueKey, appFirstStartValue);
		SaveToDisk();
	}
	
	/// <summary>
	/// Determines if is saved nation type.
	/// </summary>
	/// <returns><c>true</c> if is saved nation type.</returns>
	public static bool IsSavedNationType()
	{
		return RbPlayerPrefs.HasKey (NationTypeValue);
	}
	
	/// <summary>
	/// Loads the type of the nation.
	/// NOTE:最初だけ、言語からとる
	/// </summary>
	/// <returns>The nation type.</returns>
	public static int LoadNationType()
	{
		int nationType;
		
		if(RbPlayerPrefs.HasKey(NationTypeValue))
		{
			nationType = RbPlayerPrefs.GetInt(NationTypeValue);
		}
		else
		{
			nationType = ClientCommonFunc.SetDefaultNationType(SaveMgr.LoadLanguage());
			ClientConstDataMgr.Instance._curNationType = nationType;
			SaveNationType(nationType);
		}
		return nationType;
	}

	/// <summary>
	/// Saves the type of the nation.
	/// </summary>
	/// <param name="nationType">Nation type.</param>
	public static void SaveNationType(int nationType)
	{
		RbPlayerPrefs.SetInt(NationTypeValue, nationType);
		SaveToDisk();
	}
	
	/// <summary>
	/// Saves the lock kaizin card list.
	/// </summary>
	/// <param name="kaizinCardNoList">Kaizin card no list.</param>
	public static void SaveLockKaizinCardList(List<long> kaizinCardNoList)
	{
		SaveObj(KaizinCardLockListKey, kaizinCardNoList);
	}
	
	/// <summary>
	/// Loads the lock kaizin card list key.
	/// </summary>
	/// <returns>The lock kaizin card list key.</returns>
	public static List<long> LoadLockKaizinCardList()
	{
		List<long> instance = null;
		if(RbPlayerPrefs.HasKey(KaizinCardLockListKey, false))
		{
			object saveData = LoadObj(KaizinCardLockListKey);
			instance = JsonFx.Json.JsonReader.CoerceType<List<long>>(saveData);
		}
		
		return instance;
	}

	/// <summary>
	/// Saves the battle mission.
	/// </summary>
	/// <param name="saveData">Save data.</param>
	public static void SaveBattleMission(BattleMissionSaveData saveData)
	{
		SaveObj(BattleMissionSaveKey, saveData);
	}

	/// <summary>
	/// Loads the battle mission.
	/// </summary>
	/// <returns>The battle mission.</returns>
	public static BattleMissionSaveData LoadBattleMission()
	{
		BattleMissionSaveData instance = null;
		if (RbPlayerPrefs.HasKey(BattleMissionSaveKey))
		{
			object saveData = LoadObj(BattleMissionSaveKey);
			instance = JsonFx.Json.JsonReader.CoerceType<BattleMissionSaveData>(saveData);
		}
		
		return instance;
	}

	/// <summary>
	/// Saves the auto mode. 常にマニュアルで保存する.
	/// </summary>
	/// <param name="autoMode">Auto mode.</param>
	public static void SaveAutoMode(SlotMachControlType autoMode)
	{
		autoMode = SlotMachControlType.Manual;
		SaveObj(AutoModeSaveKey, autoMode);
	}

	/// <summary>
	/// マニュアル固定.
	/// </summary>
	/// <returns>The auto mode.</returns>
	public static SlotMachControlType LoadAutoMode()
	{
		SlotMachControlType autoMode = SlotMachControlType.Manual;
		return autoMode;
	}

  /// <summary>
  /// Saves the select card rarity type.
  /// </summary>
  /// <param name="rarityTypeSaveData">Rarity type save data.</param>
  /// <param name="userConvenienceMode">User convenience mode.</param>
  public static void SaveSelectCardRarityType(SelectCardRarityTypeSaveData rarityTypeSaveData, UserConvenienceMode userConvenienceMode)
  {
    string key = GetSelectCardRarityTypeKey(userConvenienceMode);
    SaveObj(key, rarityTypeSaveData);
  }

  /// <summary>
  /// Loads the select card rarity type.
  /// </summary>
  /// <returns>The select card rarity type.</returns>
  /// <param name="userConvenienceMode">User convenience mode.</param>
  public static SelectCardRarityTypeSaveData LoadSelectCardRarityType(UserConvenienceMode userConvenienceMode)
  {
    string key = GetSelectCardRarityTypeKey(userConvenienceMode);
    SelectCardRarityTypeSaveData instance = null;
    if (RbPlayerPrefs.HasKey(key))
    {
      object saveData = LoadObj(key);
      instance = JsonFx.Json.JsonReader.CoerceType<SelectCardRarityTypeSaveData>(saveData);
    }

    return instance;
  }

  /// <summary>
  /// Clears the select card rarity type.
  /// </summary>
  /// <param name="userConvenienceMode">User convenience mode.</param>
  public static void ClearSelectCardRarityType(UserConvenienceMode userConvenienceMode)
  {
    string key = GetSelectCardRarityTypeKey(userConvenienceMode);
    RbPlayerPrefs.DeleteKey(key);
  }

  /// <summary>
  /// Gets the select card rarity type key.
  /// </summary>
  /// <returns>The select card rarity type key.</returns>
  /// <param name="userConvenienceMode">User convenience mode.</param>
  private static string GetSelectCardRarityTypeKey(UserConvenienceMode userConvenienceMode)
  {
    string key = string.Empty;
		switch (userConvenienceMode) {
		case UserConvenienceMode.AutoEnhance:
			key = SelectCardRarityTypeEnhanceKey;
			break;

		case UserConvenienceMode.AutoSell:
		key = SelectCardRarityTypeSellKey;
				break;

		case UserConvenienceMode.AutoBreakDown:
		key = SelectCardRarityTypeBreakKey;
			break;
		default:
			break;
		}
    return key;
  }

	/// <summary>
	/// 共通Save処理.
	/// </summary>
	/// <param name="key">保存先Key.</param>
	/// <param name="obj">オブジェクト.</param>
	private static void SaveObj(string key, object obj)
	{
		string jsonStr = JsonFx.Json.JsonWriter.Serialize(obj);
		RbPlayerPrefs.SetString(key, jsonStr);
	}

	/// <summary>
	/// 共通Load処理.
	/// </summary>
	/// <param name="key">保存先Key.</param>
	private static object LoadObj(string key)
	{
		string jsonStr = RbPlayerPrefs.GetString(key);
		return JsonFx.Json.JsonReader.Deserialize <object>(jsonStr);
	}

	/// <summary>
	/// Save to disk.
	/// </summary>
	public static void SaveToDisk()
	{
		RbPlayerPrefs.Save ();
	}


	/// <summary>
	/// クリア
	/// </summary>
	public static void Clear()
	{
		//-- 設定情報はクリア
		RbPlayerPrefs.DeleteKey(seVolumeFormat);
		RbPlayerPrefs.DeleteKey(bgmVolumeFormat);
		RbPlayerPrefs.DeleteKey(vibrateStateFormat);
		RbPlayerPrefs.DeleteKey(PushStateFormat);
		
		RbPlayerPrefs.DeleteKey(accountIdKey);
		RbPlayerPrefs.DeleteKey(accountTypeFormat);
		RbPlayerPrefs.DeleteKey(passwordKey);

		RbPlayerPrefs.DeleteKey(DefeatedAcdBattleKey);
		RbPlayerPrefs.DeleteKey(OpenedBattleNewbieHelperKey);
	}

	/// <summary>
	/// アカウント情報クリア
	/// </summary>
	public static void AccountClear()
	{
		RbPlayerPrefs.DeleteKey(accountIdKey);
		RbPlayerPrefs.DeleteKey(accountTypeFormat);
		RbPlayerPrefs.DeleteKey(passwordKey);
		RbPlayerPrefs.DeleteKey(DefeatedAcdBattleKey);
		RbPlayerPrefs.DeleteKey(OpenedBattleNewbieHelperKey);
	}

	//---------------------------------------------------------------
	//--Private methods
	//---------------------------------------------------------------

	/// <summary>
	/// 保存したいIDに対応したKeyに丸めるためのKeyFormatを返す.
	/// </summary>
	/// <param name="saveIdType"> 保存するIDの種類 </param>
	/// <returns> 保存するIDの種類に対応した keyFormat </returns>
	private static string GetKeyFormat(SaveIdType saveIdType)
	{
		string keyFormat = string.Empty;
		switch (saveIdType) {
			case SaveIdType.Friend: 
				keyFormat = playerKeyFormat;
				break;
			case SaveIdType.EncounteredFriend:
				keyFormat = encounterFriendKeyFormat;
				break;
			default: 
				break;
		}
		
		return keyFormat;
	}
}
