/*
 * Declares enums for bumper poses, lamp actions, mission levels and screen door states; each
 * begins at 0, which is also its default value.
 */
using UnityEngine;


namespace GimmickSystem
{
    public enum BumperPoseType
    {
        Default,    // デフォルト位置

        SemiStand,
        FullStand,
        Wave,
    }

    public enum LampAction
    {
        Default,                    // 何も制御しないとき

        ReelStart,
        TwoMatch,
        ThreeMatchReplay,           // リプレイ一致
        ThreeMatchBar,              // BAR一致
        ThreeMatchCherry,           // チェリー一致
        ThreeMatchBell,             // ベル一致
        ThreeMatchSeven,            // セブン一致
        ThreeMatchWatermelon,       // スイカ一致
        SignSmall,
        SignBattle,
        SignBig,

        Draw,
        MaximumMode,

        MissionStart,
        MissionClear,

        BattleStart,
        BattleEnd,

        /// <summary>
        /// Holds 18, the number of actions above it; new actions must go above it to keep that
        /// count.
        /// </summary>
        numOfTypes,
    }

    public enum MissionLevelType
    {
        Normal,                     // ノーマル
        Fever,                      // フィーバー
        Final,                      // ファイナル

        /// <summary>
        /// Holds 3, the number of levels.
        /// </summary>
        numOfTypes,
    }

    public enum ScreenDoorState
    {
        Default,
        Close,      // 閉まっている
    }
}
