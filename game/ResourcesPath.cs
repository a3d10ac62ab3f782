/*
 * Turns game identifiers into the string paths and asset names the rest of the program uses to
 * load resources. Sprite names, image-font prefixes and fixed data paths are plain constants,
 * while GetDataPath, GetPrefabPath and GetDbPath build their strings at call time. GetDataPath and
 * GetDbPath read RbResources.Instance.useBundle on every call and drop their folder prefix when it
 * is true, so the same input gives a shorter string in bundle mode. GetPrefabPath maps a UiId to a
 * folder plus a prefab name, and GetDbPath maps a DbId to an asset name through the private
 * GetAssetName before adding its folder. An id with no case is not treated as an error: the
 * switches fall through their default and the result is an empty or prefix-only string.
 */
using UnityEngine;

/// <summary>
/// リソースパスを定義しているクラス.
/// </summary>
public static class ResourcesPath
{
    // スロットギミック
    public const string SpecialSlot = "icon_new_slot_test03_alpha"; // 特殊
    /// <summary>
    /// The slot sprite names carry numeric suffixes that do not follow declaration order: Strike is
    /// 01, provoke 02, Special 03, Steal 04 and Sleep 05. The pairing between gimmick and sprite
    /// lives only in these assignments, so the fields can be reordered freely, but swapping two
    /// values swaps the sprites those names refer to.
    /// </summary>
    public const string StealSlot = "icon_new_slot_test04_alpha";   // 盗む
    public const string SleepSlot = "icon_new_slot_test05_alpha";   // 眠り
    public const string StrikeSlot = "icon_new_slot_test01_alpha";  // 収穫
    /// <summary>
    /// provokeSlot is the only slot field whose name starts in lower case, and any reference to it
    /// has to use that exact spelling.
    /// </summary>
    public const string provokeSlot = "icon_new_slot_test02_alpha"; // 挑発

    // 画像フォント
    public const string DamageImageFontPrefix = "img_font_damage_";
    /// <summary>
    /// Like DamageImageFontPrefix before it, each image-font entry ends in an underscore. It is the
    /// front part of a sprite name that is completed by appending a suffix, so on its own the
    /// string is only a prefix and names no single asset.
    /// </summary>
    public const string HealImageFontPrefix = "img_font_heal_";
    /// <summary>
    /// The coin prefix writes "Font" and "Coin" with capitals, unlike its lower-case neighbours.
    /// The value has to equal the real asset names character for character, so it should not be
    /// brought into line with the others unless the assets are renamed too.
    /// </summary>
    public const string CoinImageFontPrefix = "img_Font_Coin_";
    /// <summary>
    /// NumImageFontPrefix and SmallImageFontPrefix follow the same lower-case,
    /// underscore-terminated pattern as the damage and heal prefixes, and they are completed in the
    /// same way.
    /// </summary>
    public const string NumImageFontPrefix = "img_font_num_";
    public const string SmallImageFontPrefix = "img_font_small_";
    /// <summary>
    /// AllOutAttackEnable and AllOutAttackDisable are complete sprite names, not prefixes, and they
    /// differ only in the trailing 01 versus 00. Choosing between them means picking one constant
    /// or the other; nothing is appended to either.
    /// </summary>
    public const string AllOutAttackEnable = "all_out_max01";
    public const string AllOutAttackDisable = "all_out_max00";

    /// <summary>
    /// Cafe through SMachineBtn1 are complete asset names used as given. They share no common
    /// prefix (menu_, btn_, icn_, S_machine_ all appear), so each value has to be kept in step with
    /// its own asset, one at a time.
    /// </summary>
    public const string Cafe = "menu_official_cafe";
    public const string Ralratia = "btn_menu_ralratia";
    public const string Weibo = "btn_weibo";
    /// <summary>
    /// The field name facebook is lower case, like provokeSlot, and references must use that
    /// spelling.
    /// </summary>
    public const string facebook = "menu_facebook";
    public const string IcnEc = "icn_ec";
    /// <summary>
    /// SMachineBtn0 and SMachineBtn1 differ only in the final digit, matching the trailing 0 and 1
    /// of their values.
    /// </summary>
    public const string SMachineBtn0 = "S_machine_button0";
    public const string SMachineBtn1 = "S_machine_button1";

    // システムデータパス
    public const string ClientLogicConstDataPath = "NonBundle/ClientConstData";
    public const string RevisionPath = "NonBundle/Revision";
    // 特殊
    public const string BuildDataPath = "/../Build/BuildData.txt";

    // セーブマネージャー
    public const string SafeSaveData = "NonBundle/SafeSaveData";

    /// <summary>
    /// Unlike the slash-separated, extension-less paths around it, this value uses backslash
    /// separators (each "\\" in the literal is one backslash), starts at the project's Assets
    /// folder and ends in ".prefab". That makes it a full project-relative file path rather than a
    /// name under a load root, and it is not routed through GetDataPath or GetPrefabPath.
    /// </summary>
    public const string GameOptionAssetPath = "Assets\\Resources\\Prefab\\Client\\GameOption.prefab";

    /// <summary>
    /// データフォルダのパスを取得.
    /// パスは後ろに「/」はついてはおりません。
    /// </summary>
    /// <param name="assetName">アセット名</param>
    /// <returns>データフォルダのパス</returns>
    public static string GetDataPath(string assetName)
    {
        // Both branches below overwrite this, so the initial empty string is never what the method
        // returns.
        string result = string.Empty;

        // useBundle is read from the RbResources singleton on every call and is not cached here,
        // so a path built before the flag changes keeps the old form. Worked example: for
        // assetName "Foo", the method returns "Foo" when useBundle is true and "Data/Foo" when it
        // is false.
        if (RbResources.Instance.useBundle == true)
        {
            // In bundle mode the argument comes back unchanged, so a null assetName returns null
            // and an empty one returns an empty string.
            result = assetName;
        }
        else
        {
            // C# string concatenation treats null as empty, so a null assetName gives "Data/" here
            // rather than throwing. Nothing is added after assetName, which keeps the summary's
            // promise that the path has no trailing slash.
            result = "Data/" + assetName;
        }

        // Because neither branch ends in "/", a caller that needs a file inside this folder has to
        // add the separator itself.
        return result;
    }
    #region ● Prefabパス取得用データ
    /// <summary>
    /// プレハブフォルダのパスを取得
    /// </summary>
    /// <param name="uiId">UiId</param>
    /// <returns>プレハブフォルダのパス</returns>
    public static string GetPrefabPath(UiId uiId)
    {
        // pathResult holds the folder, which ends in "/" in every case below. pathAddition holds
        // the prefab name without an extension. The two parts are joined only after the switch.
        string pathResult = string.Empty;
        // Starting both parts as string.Empty is what makes an unmapped UiId return "" rather than
        // a partial path.
        string pathAddition = string.Empty;
        // Each case sets both parts and breaks. Sibling ids often share a folder and differ only
        // in name, so adding a UiId means choosing a folder and a name that together match where
        // the prefab actually lives.
        switch (uiId)
        {
            // Worked example: UiId.CharSelectUi gives "Prefab/CharSelectSceneUi/" plus
            // "CharSelectSceneUi", so the method returns
            // "Prefab/CharSelectSceneUi/CharSelectSceneUi". The prefab name is not the enum
            // member's name, so nothing here can be derived from the id text.
            case UiId.CharSelectUi:
                pathResult = "Prefab/CharSelectSceneUi/";
                pathAddition = "CharSelectSceneUi";
                break;
            case UiId.TopMenuUi:
                pathResult = "Prefab/TopMenuUi/";
                pathAddition = "TopMenuUi";
                break;
            // Worked example: UiId.HomeUi returns "Prefab/HomeUi/HomeUi", with the folder and the
            // prefab sharing one name.
            case UiId.HomeUi:
                pathResult = "Prefab/HomeUi/";
                pathAddition = "HomeUi";
                break;

            // ログイン
            case UiId.LogInSceneUi:
                // LogInSceneUi and the five login screens after it all share the
                // "Prefab/LogInSceneUi/" folder and differ only in prefab name. For instance,
                // LoginLiveAccountUi gives "Prefab/LogInSceneUi/LoginLiveAccountUi".
                pathResult = "Prefab/LogInSceneUi/";
                pathAddition = "LogInSceneUi";
                break;
            case UiId.LogInUi:
                pathResult = "Prefab/LogInSceneUi/";
                pathAddition = "LogInUi";
                break;
            case UiId.LoginLiveAccountUi:
                pathResult = "Prefab/LogInSceneUi/";
                pathAddition = "LoginLiveAccountUi";
                break;
            case UiId.CreateDevAccountUi:
                pathResult = "Prefab/LogInSceneUi/";
                pathAddition = "CreateDevAccountUi";
                break;
            case UiId.CreateLiveAccountUi:
                pathResult = "Prefab/LogInSceneUi/";
                pathAddition = "CreateLiveAccountUi";
                break;
            case UiId.HelpLiveAccountUi:
                pathResult = "Prefab/LogInSceneUi/";
                pathAddition = "HelpLiveAccountUi";
                break;

            // タイトル
            case UiId.TitleSceneUi:
                pathResult = "Prefab/TitleSceneUi/";
                pathAddition = "TitleSceneUi";
                break;

            // ミッションセレクト
            case UiId.MissionSelectSceneUi:
                pathResult = "Prefab/MissionSelectSceneUi/";
                pathAddition = "MissionSelectSceneUi";
                break;
            // The three area-selection ids share a nested "AreaSelectUi/" folder under
            // MissionSelectSceneUi. StageSelectUi and MissionSelectUi each get their own subfolder
            // at the same depth.
            case UiId.AreaSelectUi:
                pathResult = "Prefab/MissionSelectSceneUi/AreaSelectUi/";
                pathAddition = "AreaSelectUi";
                break;
            case UiId.NormalAreaSelectPageUi:
                pathResult = "Prefab/MissionSelectSceneUi/AreaSelectUi/";
                pathAddition = "NormalAreaSelectPageUi";
                break;
            case UiId.EventStageSelectPageUi:
                pathResult = "Prefab/MissionSelectSceneUi/AreaSelectUi/";
                pathAddition = "EventStageSelectPageUi";
                break;
            case UiId.StageSelectUi:
                pathResult = "Prefab/MissionSelectSceneUi/StageSelectUi/";
                pathAddition = "StageSelectUi";
                break;
            case UiId.MissionSelectUi:
                pathResult = "Prefab/MissionSelectSceneUi/MissionSelectUi/";
                pathAddition = "MissionSelectUi";
                break;


            // ミッション
            case UiId.MissionUi:
                pathResult = "Prefab/MissionUi/";
                pathAddition = "MissionUi";
                break;


            // バトルシーン
            case UiId.BattleSceneUi:
                pathResult = "Prefab/BattleSceneUi/";
                pathAddition = "BattleSceneUi";
                break;
            // The Battle_ ids drop their prefix in the prefab name and load from a "_Child/"
            // subfolder. Worked example: Battle_AcdBattleUi gives
            // "Prefab/BattleSceneUi/_Child/AcdBattleUi".
            case UiId.Battle_AcdBattleUi:
                pathResult = "Prefab/BattleSceneUi/_Child/";
                pathAddition = "AcdBattleUi";
                break;
            case UiId.Battle_BossBattleUi:
                pathResult = "Prefab/BattleSceneUi/_Child/";
                pathAddition = "BossBattleUi";
                break;
            case UiId.Battle_RaidBattleUi:
                pathResult = "Prefab/BattleSceneUi/_Child/";
                pathAddition = "RaidBattleUi";
                break;
            case UiId.Battle_PvpBattleUi:
                pathResult = "Prefab/BattleSceneUi/_Child/";
                pathAddition = "PvpBattleUi";
                break;


            // Pvp
            case UiId.PvpSceneUi:
                // All Pvp ids share "Prefab/PvpUi/" with no child subfolder, and the Pvp_ prefix
                // is dropped from the name. Worked example: Pvp_DnaPvpPageUi gives
                // "Prefab/PvpUi/DnaPvpPageUi".
                pathResult = "Prefab/PvpUi/";
                pathAddition = "PvpSceneUi";
                break;
            case UiId.Pvp_DnaPvpPageUi:
                pathResult = "Prefab/PvpUi/";
                pathAddition = "DnaPvpPageUi";
                break;
            case UiId.Pvp_DnaInfoPageUi:
                pathResult = "Prefab/PvpUi/";
                pathAddition = "DnaInfoPageUi";
                break;
            case UiId.Pvp_RankingMyPageUi:
                pathResult = "Prefab/PvpUi/";
                pathAddition = "RankingMyPageUi";
                break;
            case UiId.Pvp_RankingListPageUi:
                pathResult = "Prefab/PvpUi/";
                pathAddition = "RankingListPageUi";
                break;


            // シーンイベント
            case UiId.SceneEventUi:
                // SceneEventUi resolves to a folder and a prefab both named SceneEventUiNew,
                // giving "Prefab/SceneEventUiNew/SceneEventUiNew" rather than anything spelled
                // SceneEventUi.
                pathResult = "Prefab/SceneEventUiNew/";
                pathAddition = "SceneEventUiNew";
                break;

            // お知らせUi
            case UiId.AideNoticeEventUi:
                pathResult = "Prefab/AideNoticeEventUi/";
                pathAddition = "AideNoticeEventUi";
                break;

            // 海人強化シーン
            case UiId.KaizinCardEnhanceSceneUi:
                pathResult = "Prefab/KaizinCardEnhanceSceneUi/";
                pathAddition = "KaizinCardEnhanceSceneUi";
                break;
            // Each enhance-scene child has its own underscore-prefixed subfolder under "_Child/",
            // and the prefab name drops the KaizinCardEnhanceSceneUi_ part of the id.
            case UiId.KaizinCardEnhanceSceneUi_KaizinCardEnhanceUi:
                pathResult = "Prefab/KaizinCardEnhanceSceneUi/_Child/_KaizinCardEnhanceUi/";
                pathAddition = "KaizinCardEnhanceUi";
                break;
            case UiId.KaizinCardEnhanceSceneUi_BaseKaizinCardSelectUi:
                pathResult = "Prefab/KaizinCardEnhanceSceneUi/_Child/_BaseKaizinCardSelectUi/";
                pathAddition = "BaseKaizinCardSelectUi";
                break;
            case UiId.KaizinCardEnhanceSceneUi_MaterialKaizinCardSelectUi:
                pathResult = "Prefab/KaizinCardEnhanceSceneUi/_Child/_MaterialKaizinCardSelectUi/";
                pathAddition = "MaterialKaizinCardSelectUi";
                break;

            // 海人進化
            case UiId.KaizinCardEnhanceSceneUi_KaizinCardEvolveUi:
                // Although both evolve ids carry the KaizinCardEnhanceSceneUi_ prefix, they load
                // from a top-level "Prefab/KaizinCardEvolveUi/" folder rather than from inside
                // KaizinCardEnhanceSceneUi.
                pathResult = "Prefab/KaizinCardEvolveUi/";
                pathAddition = "KaizinCardEvolveUi";
                break;
            case UiId.KaizinCardEnhanceSceneUi_EvolveBaseCardSelectUi:
                pathResult = "Prefab/KaizinCardEvolveUi/";
                pathAddition = "EvolveBaseCardSelectUi";
                break;

            // 海人強化Lv拡張
            case UiId.KaizinCardEnhanceSceneUi_KaizinCardExtendLvUi:
                // The level-extend and skill-enhance pairs do sit inside KaizinCardEnhanceSceneUi,
                // but in subfolders without the leading underscore that the "_Child/_..." folders
                // above use.
                pathResult = "Prefab/KaizinCardEnhanceSceneUi/KaizinCardExtendLvUi/";
                pathAddition = "KaizinCardExtendLvUi";
                break;
            case UiId.KaizinCardEnhanceSceneUi_ExtendLvBaseCardSelectUi:
                pathResult = "Prefab/KaizinCardEnhanceSceneUi/KaizinCardExtendLvUi/";
                pathAddition = "ExtendLvBaseCardSelectUi";
                break;

            // 海人強化スキル
            case UiId.KaizinCardEnhanceSceneUi_KaizinSkillEnhanceUi:
                pathResult = "Prefab/KaizinCardEnhanceSceneUi/KaizinSkillEnhanceUi/";
                pathAddition = "KaizinSkillEnhanceUi";
                break;
            case UiId.KaizinCardEnhanceSceneUi_KzSkillEnhanceBaseCardSelectUi:
                pathResult = "Prefab/KaizinCardEnhanceSceneUi/KaizinSkillEnhanceUi/";
                pathAddition = "KzSkillEnhanceBaseCardSelectUi";
                break;

            // 下メニュー
            case UiId.BottomMenuUi:
                pathResult = "Prefab/BottomMenuUi/";
                pathAddition = "BottomMenuUi";
                break;


            // ポップアップ
            case UiId.PopUpUi:
                // PopUpUi itself loads from the popup root. The popup variants that follow load
                // from "_Child/" or "_child/" subfolders beneath it, apart from the exceptions
                // noted.
                pathResult = "Prefab/PopUpUi/";
                pathAddition = "PopUpUi";
                break;
            // エナジー回復
            case UiId.PopUpUi_EnergyRecovery:
                // Most popup children sit directly in "Prefab/PopUpUi/_Child/". A few, like this
                // one, get an extra underscore-prefixed subfolder, so the folder has to be read
                // case by case rather than guessed from the id.
                pathResult = "Prefab/PopUpUi/_Child/_EnergyRecoveryUi/";
                pathAddition = "EnergyRecoveryUi";
                break;
            // ミッション報酬アイテム枠演算
            case UiId.PopUpUi_MissionAcquiredItemCal:
                // The folder (_MissionRewardCalUi) and the prefab name (MissionAcquiredItemCalUi)
                // use different wording here, and both must match the asset's location exactly as
                // written.
                pathResult = "Prefab/PopUpUi/_Child/_MissionRewardCalUi/";
                pathAddition = "MissionAcquiredItemCalUi";
                break;
            // 戦闘リザルト
            case UiId.PopUpUi_BattleResult:
                // PopUpUi_BattleResult loads a prefab named AcdBattleResultUi, giving
                // "Prefab/PopUpUi/_Child/AcdBattleResultUi".
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "AcdBattleResultUi";
                break;
            // アジトボーダー変更報酬
            case UiId.PopUpUi_AgitReward:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "AgitRewardUi";
                break;
            // カードグレード
            case UiId.PopUpUi_CardGrade:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "CardGradeUi";
                break;
            // カットインパターン発生エフェクト
            case UiId.PopUpUi_CmPatternSfx:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "CmPatternSfxUi";
                break;
            // コマンド
            case UiId.PopUpUi_Command:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "CommandUi";
                break;
            // 通信中エフェクト
            case UiId.PopUpUi_ConnectingUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "ConnectingUi";
                break;
            // シーン遷移通信中エフェクト
            case UiId.PopUpUi_SceneConnectingUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "SceneConnectingUi";
                break;
            // 衣装獲得報酬演出
            case UiId.PopUpUi_CostumeReward:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "CostumeRewardUi";
                break;
            // 海人カード獲得報酬演出
            case UiId.PopUpUi_KaizinCardReward:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "KaizinCardRewardUi";
                break;
            // レベルアップ
            case UiId.PopUpUi_LvUp:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "LvUpUi";
                break;
            // ミッションクリア演出
            case UiId.PopUpUi_MissionClear:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "MissionClearUi";
                break;
            // ミッション失敗演出
            case UiId.PopUpUi_MissionFail:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "MissionFailUi";
                break;
            // メッセージポップアップ
            case UiId.PopUpUi_Msg:
                // PopUpUi_Msg and PopUpUi_ShopMsg add a PopUpUi suffix to the prefab name. Worked
                // example: PopUpUi_Msg gives "Prefab/PopUpUi/_Child/MsgPopUpUi".
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "MsgPopUpUi";
                break;
            case UiId.PopUpUi_ShopMsg:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "ShopMsgPopUpUi";
                break;
            // メッセージポップアップ(ログインのみ)
            case UiId.PopUpUi_LoginMsg:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "LoginMsgPopUpUi";
                break;
            // サーバ停止中
            case UiId.PopUpUi_ServerDownMsg:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "ServerDownMsgPopUpUi";
                break;
            // 3つのボタンを持ったメッセージポップアップ
            case UiId.PopUpUi_ThreeBtMsg:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "ThreeBtMsgPopUpUi";
                break;
            // ボタンたち
            case UiId.PopUpUi_ButtonsPopUpUi:
                pathResult = "Prefab/PopUpUi/_Child/_ButtonsPopUpUi/";
                pathAddition = "ButtonsPopUpUi";
                break;
            // 部品カードガチャ報酬演出
            case UiId.PopUpUi_PartsCardReward:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "PartsCardRewardUi";
                break;
            // クイット確認
            case UiId.PopUpUi_QuitConfirm:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "QuitConfirmUi";
                break;
            // エフェクトポップアップ
            case UiId.PopUpUi_SfxPopUp:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "SfxPopUpUi";
                break;
            // スロット一致エフェクト
            case UiId.PopUpUi_SlotHighlightSfx:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "SlotHighlightSfxUi";
                break;
            // DNAコードメッセージ
            case UiId.PopUpUi_DnaCodePopUpUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "DnaCodePopUpUi";
                break;
            // 海人カード簡易情報
            case UiId.PopUpUi_KaizinCardSimpleInfoUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "KaizinCardSimpleInfoUi";
                break;
            // 海人カード詳細情報
            case UiId.PopUpUi_KaizinCardDetailInfoUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "KaizinCardDetailInfoUi";
                break;
            // 部品カード簡易情報
            case UiId.PopUpUi_PartsCardSimpleInfoUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "PartsCardSimpleInfoUi";
                break;
            // 部品カード詳細情報
            case UiId.PopUpUi_PartsCardDetailInfoUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "PartsCardDetailInfoUi";
                break;
            // 衣装簡易情報
            case UiId.PopUpUi_CostumeSimpleInfoUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "CostumeSimpleInfoUi";
                break;
            // 衣装詳細情報
            case UiId.PopUpUi_CostumeDetailInfoUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "CostumeDetailInfoUi";
                break;
            // アジト簡易情報
            case UiId.PopUpUi_AgitSimpleInfoUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "AgitSimpleInfoUi";
                break;
            // アジト詳細情報
            case UiId.PopUpUi_AgitDetailInfoUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "AgitDetailInfoUi";
                break;
            // エネミー詳細情報
            case UiId.PopUpUi_EnemyDetailInfoUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "EnemyDetailInfoUi";
                break;
            // 通常アイテム簡易情報
            case UiId.PopUpUi_NormalItemSimpleInfoUi:
                // From here the folder is written in lower case as "_child/", unlike the "_Child/"
                // above. The string is passed on unchanged, so each spelling has to match the
                // folder it names.
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "NormalItemSimpleInfoUi";
                break;
            // 海人カード情報
            case UiId.PopUpUi_InventoryKaizinCardInfoPopUpUi:
                // This card popup is nested in "_InventorySceneUi/" under the popup folder. It is
                // separate from the InventorySceneUi scene prefabs further down, which live under
                // "Prefab/InventorySceneUi/".
                pathResult = "Prefab/PopUpUi/_child/_InventorySceneUi/";
                pathAddition = "InventoryKaizinCardInfoPopUpUi";
                break;
            // レイド演出
            case UiId.PopUpUi_EventRaidRewardPopUpUi:
                // This case and PopUpUi_RaidRewardPopUpUi further down both produce
                // "Prefab/PopUpUi/_child/RaidRewardPopUpUi", so the two ids load the same prefab.
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "RaidRewardPopUpUi";
                break;
            // 実績達成演出
            case UiId.PopUpUi_AchievementUi:
                // Although it is grouped with the popup ids, PopUpUi_AchievementUi resolves
                // outside the PopUpUi folder, to "Prefab/AchievementUi/AchievementUi".
                pathResult = "Prefab/AchievementUi/";
                pathAddition = "AchievementUi";
                break;
            // リーダー情報ポップアップ
            case UiId.PopUpUi_LeaderInfoPopUpUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "LeaderInfoPopUpUi";
                break;
            // フレンドコメント入力ポップアップ
            case UiId.PopUpUi_CommentInputPopUpUi:
                // The id ends in PopUpUi, but the prefab is named CommentInputUi.
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "CommentInputUi";
                break;
            // 通常アイテム所持不足
            case UiId.PopUpUi_NotEnoughNormalItem:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "NotEnoughNormalItemPopUpUi";
                break;
            // ガチャチケット購入確認
            case UiId.PopUpUi_NotEnoughAndBuyItemPopUpUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "NotEnoughAndBuyItemPopUpUi";
                break;
            // 設定ポップアップUI
            case UiId.PopUpUi_SetupPopUpUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "SetupPopUpUi";
                break;
            // 救援カードがいっぱい状態のポップアップUI
            case UiId.PopUpUi_AideFullPopUpUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "AideFullPopUpUi";
                break;
            // 救援カードシンプル情報ポップアップUI
            case UiId.PopUpUi_AideSimplePopUpUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "AideSimplePopUpUi";
                break;
            // エンカウント(お友達のリーダー)ポップアップUI
            case UiId.PopUpUi_EncounterFriendPopUpUi:
                // Each encounter popup gets its own subfolder, and the other-player variant uses
                // the word Leader in both its folder and its prefab name.
                pathResult = "Prefab/PopUpUi/_child/_EncounterFriendUi/";
                pathAddition = "EncounterFriendUi";
                break;
            // エンカウント(その他ユーザのリーダー)ポップアップUI
            case UiId.PopUpUi_EncounterOtherPlayerPopUpUi:
                pathResult = "Prefab/PopUpUi/_child/_EncounterOtherLeaderUi/";
                pathAddition = "EncounterOtherLeaderUi";
                break;
            // 備考・お知らせポップアップUI
            case UiId.PopUpUi_AideNoticePopUpUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "AideNoticePopUpUi";
                break;
            // pvpバトル終了後リザルトUI
            case UiId.PopUpUi_PvpBattleResult:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "PvpBattleResultUi";
                break;
            // ストライク確認UI
            case UiId.PopUpUi_StrikeConfirmUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "StrikeConfirmUi";
                break;
            // イベントレイド戦闘終了後リザルトUI
            case UiId.PopUpUi_EventRaidBattleResultUi:
                pathResult = "Prefab/PopUpUi/_child/_EventRaidBattleResultUi/";
                pathAddition = "EventRaidBattleResultUi";
                break;
            // インベントリ拡張
            case UiId.PopUpUi_InvenExtensionUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "InvenExtensionUi";
                break;
            // ミッションモード選択ポップアップUI
            case UiId.PopUpUi_MissionModeSelectPopUpUi:
                pathResult = "Prefab/PopUpUi/_child/_MissionModeSelectPopUpUi/";
                pathAddition = "MissionModeSelectPopUpUi";
                break;
            // バトルモード選択ポップアップUI
            case UiId.PopUpUi_BattleModeSelectPopUpUi:
                // BattleModeSelectPopUpUi is stored in the "_MissionModeSelectPopUpUi/" folder
                // next to the mission-mode popup, not in a folder of its own.
                pathResult = "Prefab/PopUpUi/_child/_MissionModeSelectPopUpUi/";
                pathAddition = "BattleModeSelectPopUpUi";
                break;
            // マッチングスロット情報ポップアップUI
            case UiId.PopUpUi_MissionMatchSlotInfoUi:
                pathResult = "Prefab/PopUpUi/_child/_MissionMatchSlotInfoUi/";
                pathAddition = "MissionMatchSlotInfoUi";
                break;
            // ストライク終了リザルトUI
            case UiId.PopUpUi_StrikeBattleResultPopUpUi:
                pathResult = "Prefab/PopUpUi/_child/_StrikeBattleResultPopUpUi/";
                pathAddition = "StrikeBattleResultPopUpUi";
                break;
            // レイド報酬演出
            case UiId.PopUpUi_RaidRewardPopUpUi:
                // This produces the same string as PopUpUi_EventRaidRewardPopUpUi,
                // "Prefab/PopUpUi/_child/RaidRewardPopUpUi".
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "RaidRewardPopUpUi";
                break;
            // レイド戦闘終了後リザルトUI
            case UiId.PopUpUi_RaidBattleResultUi:
                pathResult = "Prefab/PopUpUi/_child/_RaidBattleResultUi/";
                pathAddition = "RaidBattleResultUi";
                break;
            // キャッシュショップポップアップUI
            case UiId.PopUpUi_CashShopPopUpUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "CashShopPopUpUi";
                break;
            // レイドリスト選択ポップアップUI
            case UiId.PopUpUi_MissionRaidListPopUpUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "MissionRaidListPopUpUi";
                break;
            // コレクション獲得確認UI
            case UiId.PopUpUi_CollectionRewardConfirmUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "CollectionRewardConfirmUi";
                break;
            // シンプルメッセージポップアップUI
            case UiId.PopUpUi_SimpleMsgPopUpUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "SimpleMsgPopUpUi";
                break;
            // チュートリアル報酬確認UI
            case UiId.PopUpUi_TutorialRewardConfirmUi:
                pathResult = "Prefab/PopUpUi/_child/_TutorialRewardConfirmUi/";
                pathAddition = "TutorialRewardConfirmUi";
                break;
            // PVP戦闘結果ジャッジ演出
            case UiId.PopUpUi_PvpBattleResultSfxPopUpUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "PvpBattleResultSfxPopUpUi";
                break;
            // 招待コード入力ポップアップUI
            case UiId.PopUpUi_InviteCodeInputUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "InviteCodeInputUi";
                break;
            // 招待コード入力確認ポップアップUI
            case UiId.PopUpUi_InviteCodeInputConfirmUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "InviteCodeInputConfirmUi";
                break;
            // 事前登録ポップアップUI
            case UiId.PopUpUi_PreRegisterUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "PreRegisterUi";
                break;
            // 分解結果確認ポップアップUI
            case UiId.PopUpUi_BreakDownResultPopUpUi:
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "BreakDownResultPopUpUi";
                break;
            // ガチャBOX結果ポップアップ
            case UiId.PopUpUi_BoxGachaPopUpUi:
                // The three box-gacha result popups share "_BoxGachaPopUpUi/", and from here the
                // parent folder is spelled "_Child/" again.
                pathResult = "Prefab/PopUpUi/_Child/_BoxGachaPopUpUi/";
                pathAddition = "BoxGachaPopUpUi";
                break;
            // イベントガチャBOX結果ポップアップ
            case UiId.PopUpUi_EventBoxGachaPopUpUi:
                pathResult = "Prefab/PopUpUi/_Child/_BoxGachaPopUpUi/";
                pathAddition = "EventBoxGachaPopUpUi";
                break;
            // 海人発生ガチャBOX結果ポップアップ
            case UiId.PopUpUi_KzTypeBoxGachaPopUpUi:
                pathResult = "Prefab/PopUpUi/_Child/_BoxGachaPopUpUi/";
                pathAddition = "KzTypeBoxGachaPopUpUi";
                break;
            // 通常アイテム効果ポップアップ
            case UiId.PopUpUi_NormalItemBuffPopUpUi:
                pathResult = "Prefab/PopUpUi/_Child/_NormalItemBuffPopUpUi/";
                pathAddition = "NormalItemBuffPopUpUi";
                break;
            // メニューUIポップアップ
            case UiId.PopUpUi_MenuPopUpUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "MenuPopUpUi";
                break;
            // タイムセール
            case UiId.PopUpUi_TimeSaleEventPopUpUi:
                pathResult = "Prefab/PopUpUi/_Child/_TimeSaleEventPopUpUi/";
                pathAddition = "TimeSaleEventPopUpUi";
                break;
            // 通常アイテム獲得報酬演出
            case UiId.PopUpUi_NormalItemReward:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "NormalItemRewardUi";
                break;
            // マキシマム開始演出ポップアップ
            case UiId.PopUpUi_MaximumModeStartSfxPopUp:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "MaximumModeStartSfxPopUpUi";
                break;
            // マキシマム継続演出ポップアップ
            case UiId.PopUpUi_MaximumModeContinueSfxPopUp:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "MaximumModeContinueSfxPopUpUi";
                break;
            // マキシマム終了演出ポップアップ
            case UiId.PopUpUi_MaximumModeStopSfxPopUp:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "MaximumModeStopSfxPopUpUi";
                break;
            // リザルト遷移後の報酬ポップUIポップアップ
            case UiId.PopUpUi_RewardConfirmUi:
                // RewardConfirmUi lives in the "_RaidBattleResultUi/" folder, the same folder
                // PopUpUi_RaidBattleResultUi uses.
                pathResult = "Prefab/PopUpUi/_Child/_RaidBattleResultUi/";
                pathAddition = "RewardConfirmUi";
                break;
            // PVPランキング戦闘リザルトポップアップ
            case UiId.PopUpUi_PvpRankingBattleResultUi:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "PvpRankingBattleResultUi";
                break;
            // コレクションイベント報酬獲得ポップアップ
            case UiId.PopUpUi_CollectionEventReward:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "CollectionEventRewardUi";
                break;
            // 海人カードタイプ別消費パワー軽減
            case UiId.PopUpUi_KaizinTypeBuff:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "KaizinTypeBuffPopUpUi";
                break;
            // ゲーム終了ポップアップ
            case UiId.PopUpUi_GameExit:
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "GameExitUi";
                break;
            // 編成コピーポップアップ
            case UiId.PopUpUi_DeckCopy:
                // PopUpUi_DeckCopy loads a prefab named DeckPopUpUi; the word Copy does not appear
                // in the path.
                pathResult = "Prefab/PopUpUi/_Child/";
                pathAddition = "DeckPopUpUi";
                break;
            // バトルミッション情報ポップアップ
            case UiId.PopUpUi_BattleMissionInfoPopUpUi:
                pathResult = "Prefab/PopUpUi/_Child/_BattleMissionInfoPopUpUi/";
                pathAddition = "BattleMissionInfoPopUpUi";
                break;
            // スペシャルパック情報ポップアップ
            case UiId.PopUpUi_SpecialPackInfoPopUpUi:
                pathResult = "Prefab/PopUpUi/_Child/_SpecialPackInfoPopUpUi/";
                pathAddition = "SpecialPackInfoPopUpUi";
                break;
            // DNAコンプリートポップアップUI
            case UiId.PopUpUi_DnaCompletePopUpUi:
                pathResult = "Prefab/PopUpUi/_Child/_DnaCompletePopUpUi/";
                pathAddition = "DnaCompletePopUpUi";
                break;
            // バトルミッション報酬再表示ポップアップUI
            case UiId.PopUpUi_BattleMissionRewardAgainPopUpUi:
                // This case reuses the "_BattleMissionInfoPopUpUi/" folder of
                // PopUpUi_BattleMissionInfoPopUpUi, with a different prefab name.
                pathResult = "Prefab/PopUpUi/_Child/_BattleMissionInfoPopUpUi/";
                pathAddition = "BattleMissionRewardAgainPopUpUi";
                break;
            // カードレアリティタイプ選択ポップアップUI
            case UiId.PopUpUi_CardRarityTypePopUpUi:
                // Both the folder and the prefab name add a Select prefix that the id lacks:
                // "_SelectCardRarityTypePopUpUi/SelectCardRarityTypePopUpUi".
                pathResult = "Prefab/PopUpUi/_Child/_SelectCardRarityTypePopUpUi/";
                pathAddition = "SelectCardRarityTypePopUpUi";
                break;
            // スロットが一致した際のエフェクト情報ポップアップUI
            case UiId.PopUpUi_SlotMatchEffectInfo:
                pathResult = "Prefab/PopUpUi/_Child/_SlotMatchEffectInfoPopUpUi/";
                pathAddition = "SlotMatchEffectInfoPopUpUi";
                break;
            // 異常発生時の連絡先ポップアップUI
            case UiId.PopUpUi_ContactPopUpUi:
                // The last popup goes back to the lower-case "_child/" folder spelling.
                pathResult = "Prefab/PopUpUi/_child/";
                pathAddition = "ContactPopUpUi";
                break;

            // インベントリシーン
            case UiId.InventorySceneUi:
                // The inventory scene prefab sits at the folder root. Each inventory child gets
                // its own "_Child/_Inventory..." subfolder, and its prefab name gains an Inventory
                // prefix in place of the id's Inventory_.
                pathResult = "Prefab/InventorySceneUi/";
                pathAddition = "InventorySceneUi";
                break;
            case UiId.Inventory_KaizinCardUi:
                pathResult = "Prefab/InventorySceneUi/_Child/_InventoryKaizinCardUi/";
                pathAddition = "InventoryKaizinCardUi";
                break;
            case UiId.Inventory_PartsCardUi:
                pathResult = "Prefab/InventorySceneUi/_Child/_InventoryPartsCardUi/";
                pathAddition = "InventoryPartsCardUi";
                break;
            case UiId.Inventory_CostumeUi:
                pathResult = "Prefab/InventorySceneUi/_Child/_InventoryCostumeUi/";
                pathAddition = "InventoryCostumeUi";
                break;
            case UiId.Inventory_AgitUi:
                pathResult = "Prefab/InventorySceneUi/_Child/_InventoryAgitUi/";
                pathAddition = "InventoryAgitUi";
                break;
            case UiId.Inventory_NormalItemUi:
                pathResult = "Prefab/InventorySceneUi/_Child/_InventoryNormalItemUi/";
                pathAddition = "InventoryNormalItemUi";
                break;

            // ショップシーン
            case UiId.ShopSceneUi:
                // The shop children follow the inventory pattern: a per-child subfolder under
                // "_Child/", with the prefab name prefixed by Shop.
                pathResult = "Prefab/ShopSceneUi/";
                pathAddition = "ShopSceneUi";
                break;
            case UiId.Shop_ItemUi:
                pathResult = "Prefab/ShopSceneUi/_Child/_ShopItemUi/";
                pathAddition = "ShopItemUi";
                break;
            case UiId.Shop_EmpireBankUi:
                pathResult = "Prefab/ShopSceneUi/_Child/_ShopEmpireBankUi/";
                pathAddition = "ShopEmpireBankUi";
                break;

            // ガチャシーン
            case UiId.GachaSceneUi:
                pathResult = "Prefab/GachaSceneUi/";
                pathAddition = "GachaSceneUi";
                break;
            // All four gacha variants share "_Child/_GachaUi/" and differ only in prefab name.
            // Worked example: Gacha_PremiumGachaUi gives
            // "Prefab/GachaSceneUi/_Child/_GachaUi/PremiumGachaUi".
            case UiId.Gacha_EventGachaUi:
                pathResult = "Prefab/GachaSceneUi/_Child/_GachaUi/";
                pathAddition = "EventGachaUi";
                break;
            case UiId.Gacha_PremiumGachaUi:
                pathResult = "Prefab/GachaSceneUi/_Child/_GachaUi/";
                pathAddition = "PremiumGachaUi";
                break;
            case UiId.Gacha_KaizinTypeGachaUi:
                pathResult = "Prefab/GachaSceneUi/_Child/_GachaUi/";
                pathAddition = "KaizinTypeGachaUi";
                break;
            case UiId.Gacha_ConspiracyGachaUi:
                pathResult = "Prefab/GachaSceneUi/_Child/_GachaUi/";
                pathAddition = "ConspiracyGachaUi";
                break;

            // レイドシーン
            case UiId.RaidSceneUi:
                pathResult = "Prefab/RaidSceneUi/";
                pathAddition = "RaidSceneUi";
                break;
            // レイダーシーン
            case UiId.RaiderSceneUi:
                pathResult = "Prefab/RaiderSceneUi/";
                pathAddition = "RaiderSceneUi";
                break;
            // 全ダメージ/レイダーランキングUi
            case UiId.RaidRankingSceneUi:
                // RaidRankingSceneUi drops the word Scene in both parts, giving
                // "Prefab/RaidRankingUi/RaidRankingUi".
                pathResult = "Prefab/RaidRankingUi/";
                pathAddition = "RaidRankingUi";
                break;
            // ダメージ表示
            case UiId.DamageUi:
                // DamageUi is one of the few prefabs in the shared "Prefab/Common/" folder rather
                // than a per-screen folder.
                pathResult = "Prefab/Common/";
                pathAddition = "DamageUi";
                break;

            // リーダー編成管理シーン
            case UiId.LeaderManageSceneUi:
                // The scene id ends in SceneUi, but the prefab is LeaderManageUi.
                // DeckManageSceneUi below maps to DeckManageUi in the same way.
                pathResult = "Prefab/LeaderManageSceneUi/";
                pathAddition = "LeaderManageUi";
                break;

            // 編成管理シーン
            case UiId.DeckManageSceneUi:
                pathResult = "Prefab/DeckManageSceneUi/";
                pathAddition = "DeckManageUi";
                break;

            // コミュシーン
            case UiId.CommunitySceneUi:
                pathResult = "Prefab/CommunitySceneUi/";
                pathAddition = "CommunitySceneUi";
                break;
            // Community children each have their own "_Child/_..." subfolder, and their prefab
            // names carry no Community prefix.
            case UiId.Community_MsgUi:
                pathResult = "Prefab/CommunitySceneUi/_Child/_MsgUi/";
                pathAddition = "MsgUi";
                break;
            case UiId.Community_MyFriendUi:
                pathResult = "Prefab/CommunitySceneUi/_Child/_MyFriendUi/";
                pathAddition = "MyFriendUi";
                break;
            case UiId.Community_FindFriendUi:
                pathResult = "Prefab/CommunitySceneUi/_Child/_FindFriendUi/";
                pathAddition = "FindFriendUi";
                break;

            // 海人コレクションシーン
            case UiId.CollectionSceneUi:
                pathResult = "Prefab/CollectionSceneUi/";
                pathAddition = "CollectionSceneUi";
                break;
            // Both collection views share the "_Child/" folder, and their prefab names add
            // KaizinCard in front of the id's wording.
            case UiId.CollectionUi_ByGroup:
                pathResult = "Prefab/CollectionSceneUi/_Child/";
                pathAddition = "KaizinCardCollectionUi_ByGroup";
                break;
            case UiId.CollectionUi_ByKaizinType:
                pathResult = "Prefab/CollectionSceneUi/_Child/";
                pathAddition = "KaizinCardCollectionUi_ByKaizinType";
                break;

            // プレゼントシーン
            case UiId.PresentSceneUi:
                // PresentSceneUi loads a prefab named PresentUi.
                pathResult = "Prefab/PresentSceneUi/";
                pathAddition = "PresentUi";
                break;

            // プッシュメッセージ表示UI
            case UiId.PushMsgUi:
                // PushMsgUi and BundleDownloadUi sit in their own subfolders under
                // "Prefab/Common/".
                pathResult = "Prefab/Common/_PushMsgUi/";
                pathAddition = "PushMsgUi";
                break;

            // バンドルダウンロード
            case UiId.BundleDownloadUi:
                pathResult = "Prefab/Common/_BundleDownloadUi/";
                pathAddition = "BundleDownloadUi";
                break;

            // 友達を招待シーン
            case UiId.InviteSceneUi:
                // InviteSceneUi has no folder of its own and resolves to "Prefab/InviteSceneUi".
                // ServerTransportSceneUi below does the same.
                pathResult = "Prefab/";
                pathAddition = "InviteSceneUi";
                break;

            // デイリークエストシーン
            case UiId.DailyQuestSceneUi:
                // The scene and its three quest tabs share one folder and differ only in prefab
                // name.
                pathResult = "Prefab/DailyQuestSceneUi/";
                pathAddition = "DailyQuestSceneUi";
                break;
            case UiId.DailyQuestUi:
                pathResult = "Prefab/DailyQuestSceneUi/";
                pathAddition = "DailyQuestUi";
                break;
            case UiId.EventQuestUi:
                pathResult = "Prefab/DailyQuestSceneUi/";
                pathAddition = "EventQuestUi";
                break;
            case UiId.AchieveQuestUi:
                pathResult = "Prefab/DailyQuestSceneUi/";
                pathAddition = "AchieveQuestUi";
                break;

            // サーバ引っ越しシーン
            case UiId.ServerTransportSceneUi:
                pathResult = "Prefab/";
                pathAddition = "ServerTransportSceneUi";
                break;

            // 海人トレーニングシーン
            case UiId.KaizinCardTrainingSceneUi:
                pathResult = "Prefab/KaizinCardTrainingSceneUi/";
                pathAddition = "KaizinCardTrainingSceneUi";
                break;
            case UiId.KaizinCardTrainingScene_TrainingUi:
                pathResult = "Prefab/KaizinCardTrainingSceneUi/";
                pathAddition = "KaizinCardTrainingUi";
                break;
            // SelectMatUi loads MaterialPartsCardSelectUi. The prefab name spells out what the id
            // abbreviates, in the same folder as the training scene.
            case UiId.KaizinCardTrainingScene_SelectMatUi:
                pathResult = "Prefab/KaizinCardTrainingSceneUi/";
                pathAddition = "MaterialPartsCardSelectUi";
                break;

            // 海人装備シーン
            case UiId.KaizinCardEquipPartsSceneUi:
                pathResult = "Prefab/KaizinCardEquipPartsSceneUi/";
                pathAddition = "KaizinCardEquipPartsSceneUi";
                break;
            case UiId.KaizinCardEquipPartsScene_EquipPartsUi:
                pathResult = "Prefab/KaizinCardEquipPartsSceneUi/";
                pathAddition = "KaizinCardEquipPartsUi";
                break;
            // SelectPartsUi loads EquipPartsCardSelectUi, in the same folder as the equip scene.
            case UiId.KaizinCardEquipPartsScene_SelectPartsUi:
                pathResult = "Prefab/KaizinCardEquipPartsSceneUi/";
                pathAddition = "EquipPartsCardSelectUi";
                break;

            // バトルミッション一覧シーン
            case UiId.BattleMissionSceneUi:
                pathResult = "Prefab/BattleMissionSceneUi/";
                pathAddition = "BattleMissionSceneUi";
                break;

            // サポーター確認シーン
            case UiId.SupporterSceneUi:
                pathResult = "Prefab/SupporterSceneUi/";
                pathAddition = "SupporterSceneUi";
                break;

            // Any UiId without a case lands here with both parts still empty, so the method
            // returns "" rather than throwing, and the result gives no sign of which id was
            // missing.
            default:
                break;
        }

        // This join depends on every folder ending in "/". A case whose folder lacked it would run
        // the folder and the prefab name together into one segment.
        pathResult += pathAddition;

        // No file extension is added, so the result is a load path rather than a file name.
        return pathResult;
    }
    #endregion

    #region ● ゲームデータファイルパス取得用データ
    /// <summary>
    /// ゲームデータファイルのパスを取得.
    /// </summary>
    /// <param name="dbId">DBのID</param>
    /// <returns>ゲームデータファイルのパス</returns>
    public static string GetDbPath(DbId dbId)
    {
        // Every branch below overwrites this value.
        string result = string.Empty;

        // The asset name is resolved first for every id, CoreCapDb included. An id that
        // GetAssetName does not map comes back here as "".
        string assetName = GetAssetName(dbId);
        
        // CoreCapDb is matched by id and always resolves to "NonBundle/CoreCapDb", whatever
        // useBundle says. Every other id depends on the flag, and the NonBundle/ root matches the
        // constant paths at the top of the class.
        if (dbId == DbId.CoreCapDb)
        {
            // string.Format with a single placeholder behaves like plain concatenation here; the
            // result is the fixed folder followed by the asset name.
            result = string.Format("NonBundle/{0}", assetName);
        }
        else
        {
            // バンドルならデータバンドルのルートフォルダにあります
            if (RbResources.Instance.useBundle == true)
            {
                // In bundle mode the bare asset name is returned. Worked example: DbId.AreaDb
                // gives "MissionAreaDb", and an unmapped id gives an empty string.
                result = assetName;
            }
            // バンドルじゃないようにビルドされているならフォルダに入っています
            else
            {
                // Without bundles the name goes under a Db folder. Worked example: DbId.AreaDb
                // gives "Db/MissionAreaDb", while an unmapped id gives just "Db/", a folder rather
                // than an empty string.
                result = string.Format("Db/{0}", assetName);
            }
        }

        return result;
    }

    /// <summary>
    /// アセットネームを取得.
    /// </summary>
    /// <param name="dbId">DBのID</param>
    /// <returns>アセットネーム(拡張子なし)</returns>
    private static string GetAssetName(DbId dbId)
    {
        // This stays empty for any id that matches neither the CapDb test nor a switch case, and
        // GetDbPath passes that empty name on unchanged.
        string assetName = string.Empty;

        // CapDb is tested before the switch, so the switch needs no CapDb case, and the result is
        // the same as if it had one.
        if (dbId == DbId.CapDb) { assetName = "CapDb"; }
        else
        {
            // Most cases map an id to a string spelled like the id itself. The exceptions are
            // noted where they occur, and every string on the right must match the stored asset
            // name exactly, case included.
            switch (dbId)
            {
                case DbId.AgitDb: assetName = "AgitDb"; break;
                case DbId.AiActionProbDb: assetName = "AiActionProbDb"; break;
                case DbId.AideDb: assetName = "AideDb"; break;
                // AreaDb gains a Mission prefix, becoming "MissionAreaDb"; StageDb further down
                // becomes "MissionStageDb" the same way.
                case DbId.AreaDb: assetName = "MissionAreaDb"; break;
                case DbId.AttackTypeDb: assetName = "AttackTypeDb"; break;
                case DbId.CapCardDb: assetName = "CapCardDb"; break;
                case DbId.CmReelDb: assetName = "CmReelDb"; break;
                case DbId.CmSlotDb: assetName = "CmSlotDb"; break;
                // The condition table inserts Prob into its name: CmSlotPatternConditionDb maps to
                // "CmSlotPatternProbConditionDb", and TmSlotPatternConditionDb does the same
                // further down.
                case DbId.CmSlotPatternConditionDb: assetName = "CmSlotPatternProbConditionDb"; break;
                // The asset name starts with an upper-case "CM", unlike the "Cm" of its
                // neighbours. The Tm table further down does the same with "TMSlotPatternDb".
                case DbId.CmSlotPatternDb: assetName = "CMSlotPatternDb"; break;
                case DbId.CmSlotPatternProbDb: assetName = "CmSlotPatternProbDb"; break;
                case DbId.CollectionDb: assetName = "CollectionDb"; break;
                // CoreCapDb needs a name here as well, because GetDbPath looks the name up before
                // it picks the NonBundle/ folder.
                case DbId.CoreCapDb: assetName = "CoreCapDb"; break;
                case DbId.CostumeDb: assetName = "CostumeDb"; break;
				// The Low and High costume-level tables are separate ids that map to separate
				// assets.
				case DbId.CostumeLvDbLow: assetName = "CostumeLvDbLow"; break;
				case DbId.CostumeLvDbHigh: assetName = "CostumeLvDbHigh"; break;
                case DbId.DeckBuffDb: assetName = "DeckBuffDb"; break;
				case DbId.DailyMissionDataDb: assetName = "DailyMissionDataDb"; break;
                case DbId.DeckRankDb: assetName = "DeckRankDb"; break;
                case DbId.DialogueEventDb: assetName = "DialogueEventDb"; break;
                case DbId.DnaCodeDb: assetName = "DnaCodeDb"; break;
                case DbId.DnaSetDb: assetName = "DnaSetDb"; break;
                case DbId.DropItemDb: assetName = "DropItemDb"; break;
                case DbId.DropKaizinCardDb: assetName = "DropKaizinCardDb"; break;
                case DbId.DungeonRewardDb: assetName = "DungeonRewardDb"; break;
                case DbId.EnemyDb: assetName = "EnemyDb"; break;
                case DbId.EquipPartsDb: assetName = "EquipPartsDb"; break;
                case DbId.EvolutionDb: assetName = "EvolutionDb"; break;
                case DbId.GachaDb: assetName = "GachaDb"; break;
                case DbId.HeroActionDb: assetName = "HeroActionDb"; break;
                case DbId.HeroAiDb: assetName = "HeroAiDb"; break;
                case DbId.IndicatorEventDb: assetName = "IndicatorEventDb"; break;
                case DbId.KaizinCardDb: assetName = "KaizinCardDb"; break;
                case DbId.KaizinCardIdDb: assetName = "KaizinCardIdDb"; break;
                case DbId.KaizinSkillDb: assetName = "KaizinSkillDb"; break;
                case DbId.KaizinTypeDb: assetName = "KaizinTypeDb"; break;
                case DbId.LeaderDb: assetName = "LeaderDb"; break;
                case DbId.LevelDb: assetName = "LevelDb"; break;
                case DbId.LevelKaizinDb: assetName = "LevelKaizinDb"; break;
                // LiveEventDb maps to "LiveEventAssetDb", adding Asset to the name.
                case DbId.LiveEventDb: assetName = "LiveEventAssetDb"; break;
                case DbId.MissionBgDb: assetName = "MissionBgDb"; break;
                case DbId.MissionDb: assetName = "MissionDb"; break;
                case DbId.MissionDropItemLvDb: assetName = "MissionDropItemLvDb"; break;
                case DbId.MissionEventDb: assetName = "MissionEventDb"; break;
                case DbId.NormalItemDb: assetName = "NormalItemDb"; break;
                case DbId.PartsCardDb: assetName = "PartsCardDb"; break;
                case DbId.PartsCategoryDb: assetName = "PartsCategoryDb"; break;
                case DbId.PerioKaizinTypeBuffDb: assetName = "PerioKaizinTypeBuffDb"; break;
                case DbId.RaidDb: assetName = "RaidDb"; break;
                case DbId.RailBattleDb: assetName = "RailBattleDb"; break;
                case DbId.RarityDb: assetName = "RarityDb"; break;
                case DbId.RecoveryEnergyEventDb: assetName = "RecoveryEnergyEventDb"; break;
                case DbId.ResPostFixDb: assetName = "ResPostFixDb"; break;
                case DbId.ResourcesDb: assetName = "ResourcesDb"; break;
                case DbId.RewardTypeDb: assetName = "RewardTypeDb"; break;
                case DbId.RmReelDb: assetName = "RmReelDb"; break;
                case DbId.RmSlotDb: assetName = "RmSlotDb"; break;
                case DbId.RmSlotPatternDb: assetName = "RmSlotPatternDb"; break;
                case DbId.SceneEventDb: assetName = "SceneEventDb"; break;
                case DbId.SceneEventResDb: assetName = "SceneEventResDb"; break;
                case DbId.SfxDb: assetName = "SfxDb"; break;
                case DbId.ShopItemDb: assetName = "ShopItemDb"; break;
                case DbId.SoundDb: assetName = "SoundDb"; break;
                case DbId.SpeakerDb: assetName = "SpeakerDb"; break;
                case DbId.SpecialActionDb: assetName = "SpecialActionDb"; break;
                case DbId.SpecialAttackDb: assetName = "SpecialAttackDb"; break;
                case DbId.StateDb: assetName = "StateDb"; break;
                // StageDb resolves to "MissionStageDb", matching the Mission prefix that AreaDb
                // gets.
                case DbId.StageDb: assetName = "MissionStageDb"; break;
                case DbId.SupporterDb: assetName = "SupporterDb"; break;
                case DbId.TickerDb: assetName = "TickerDb"; break;
                case DbId.TmReelDb: assetName = "TmReelDb"; break;
                case DbId.TmSlotDb: assetName = "TmSlotDb"; break;
                case DbId.TmSlotPatternConditionDb: assetName = "TmSlotPatternProbConditionDb"; break;
                // The upper-case "TM" here matches the spelling of the Cm variant,
                // "CMSlotPatternDb".
                case DbId.TmSlotPatternDb: assetName = "TMSlotPatternDb"; break;
                case DbId.TmSlotPatternProbDb: assetName = "TmSlotPatternProbDb"; break;
                case DbId.TutorialRewardDb: assetName = "TutorialRewardDb"; break;
                case DbId.AideNoticeDb: assetName = "AideNoticeDb"; break;
                case DbId.WebPageUrlDb: assetName = "WebPageUrlDb"; break;
                case DbId.CurseFilterDb: assetName = "CurseFilterDb"; break;
                case DbId.ProductIdDb: assetName = "ProductIdDb"; break;
                case DbId.BattleMissionInfoDb: assetName = "BattleMissionInfoDb"; break;
                case DbId.BattleMissionBuffDb: assetName = "BattleMissionBuffDb"; break;
                case DbId.BattleMissionTmSlotPatternProbDb: assetName = "BattleMissionTmSlotPatternProbDb"; break;
                case DbId.SlotMatchRatioRankDb: assetName = "SlotMatchRatioRankDb"; break;
                case DbId.SlotMatchEffectDb: assetName = "SlotMatchEffectDb"; break;
                case DbId.TmSlotPatternProbEffectDb: assetName = "TmSlotPatternProbEffectDb"; break;

                // Unmapped ids fall through without any signal. The empty name becomes "" or "Db/"
                // in GetDbPath, depending on useBundle.
                default:break;
            }
        }
        
        return assetName;
    }
#endregion
}
