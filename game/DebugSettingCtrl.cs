/*
 * Holds inspector-set debug and test switches, and on Awake registers itself as RbDebug._setting
 * so the values can be reached through that static field. Most switches are plain booleans.
 * Several IDs default to -1, and the language field defaults to InvalidCountry until set in the
 * inspector.
 */
using System;
using UnityEngine;

public class DebugSettingCtrl : MonoBehaviour
{
    public bool _IsDevMode;

    public bool _enableLogFile;
    public bool _enableDumpFile;

    public bool _isDebug;

    public bool _enableSound;
    public bool _enablePreloadSound;

    public bool _verifyDb;

    // for CmSlot
    public CmSlotPattern _cmSlotPatternNew;

    // for ReelCorrection
    public bool _enableReelCorrectionDebug;

    // for CmSlotPatternProb
    public bool _enableCmSlotPatternProbDebugData;

    // for TmSlotPattern
    public TacticsMachSlotPattern _tmSlotPattern;
    public int[] _tmSlotIdList;
    public bool _shuffleTmSlotIdList;

    public bool _isEnemyAction;
    public TacticsMachSlotPattern _opponentTmSlotPattern;
    public int[] _opponentSlotIdList;

    // for scene
    public bool _isEnableSceneEvent;
    public bool _testIntroScene;
    public bool _testSceneEvent;
    public bool _testSubSceneEvent;
    public int _sceneEvt_Area;
    public int _sceneEvt_Stage;

    // For Kaizin DNA Test
    public bool _isKaizinDnaCodeComplete;
    public int _kaizinDnaCodeId;

    // For Marketing and Login
    public bool _TestLoginProcess;
    public string _Uuid;
    /// <summary>
    /// Both IDs start at -1 and keep that value unless changed in the inspector.
    /// </summary>
    public int _startSceneEventId = -1;
    public int _startCommandId = -1;

    public bool _enableAlloutUi = true;
    public bool _ShowLogo = true;

    public bool _SkipSfxImmediately;
    public bool _SkipBossIntro;

    // 全部盛り効果優先チェック
    public bool _unlockFullLvEvolveCondition;

    // レイド発生告知
    public bool _AlwayShowRaidNoticeUi;

    // テスト中ならボス戦でなくても、全力攻撃可能
    public bool _AlwaysCanAllOutAttack = false;

    // DOWと時間を制御
    public bool _controlDayOfWeek;
    public DayOfWeek _dayOfWeek;
    public bool _showAllCollectionPageByKaizinType;

    // ノーマルログイン予約のID、PW
    public string _NormalLoginId;
    public string _NormalLoginPw;

    // ダミーデータを別途指定したURLから取得するか？
    // オンの場合は、_CustomRecvData のダミーデータを用いる
    public bool _useCustomRecvData;
    public TextAsset _CustomRecvData;
    public bool _isSceneLoadCameraOff;
    public int _commandToJump = -1;
    public CommonDefine.LangType _country = CommonDefine.LangType.InvalidCountry;

    void Awake ()
    {
        // The static field is simply overwritten, so a later-awakened instance replaces any
        // earlier one.
        RbDebug._setting = this;
        
        // This flag is cleared on every Awake, so any value set for it in the inspector is
        // discarded at startup.
        _isDebug = false;
    }
}
