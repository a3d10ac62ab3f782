/*
 * Checks scene-event trigger conditions against the current game state. CheckAdditionalCondition
 * picks a case by condition type, reads either the integer or the string argument, and asks the
 * common controller for mission, stage, battle or player data. Unmatched types return false and
 * INVALID returns true. MISC and MISC_JSON go to private helpers, the JSON one parsing an id plus
 * a def object in two passes. MISSION_ENTER also ends pending scene-event action data as a side
 * effect. A separate method decides whether two trigger conditions are the same by type and string
 * argument alone.
 */
using System.Collections.Generic;
using JsonFx.Json;

public class MiscTriggerCondition
{
    public string id;
    public object def;
}

public class MiscTriggerCond_Level
{
    public int level;
}

/// <summary>
/// Every listed piece must be held for "has_dna" to pass.
/// </summary>
public class MiscTriggerCond_DnaPieces
{
    public List<int> pieces;
}

/// <summary>
/// A bossLevel of -1 matches any boss level on entry.
/// </summary>
public class AcdBattleEnterCondition
{
    public string battleType;
    public int bossLevel;
}

/// <summary>
/// Only a battleResult of "win" is checked on exit.
/// </summary>
public class AcdBattleExitCondition
{
    public string battleType;
    public string battleResult;
    public int bossLevel;
    public int bossTryCount;
}

public class SceneEventTriggerChecker
{
    /// <summary>
    /// argInteger serves the mission, stage and stage-type cases; argString holds the text or JSON
    /// for the battle and misc cases.
    /// </summary>
    public bool CheckAdditionalCondition(SceneEventAdditonalTriggerCondition condition, int argInteger, string argString)
    {
        bool result = false;

        // INVALID means no additional condition, so the trigger passes.
        if (condition == SceneEventAdditonalTriggerCondition.INVALID)
        {
            result = true;
        }

        else if (condition == SceneEventAdditonalTriggerCondition.REQUIRED_MISSION)
        {
            // -1 and 0 both mean no mission is required.
            if (argInteger == -1 || argInteger == 0)
            {
                result = true;
            }
            else
            {
                result = ClCvCommonInterface.Instance._clCtrl.IsMissionCleared(argInteger);
            }
        }
        else if (condition == SceneEventAdditonalTriggerCondition.MISSION_ENTER)
        {            
            // The match is computed first; then, whenever action data exists, it is ended with
            // both ids, whether or not they matched.
            var currentMissionId = ClCvCommonInterface.Instance._clCtrl.GetCurrentMissionId();
            result = (currentMissionId == argInteger );

            var seUiCtrl = ClCvCommonInterface._sceneEvtUiCtrl;
            if (seUiCtrl.GetSceneEventActionData() != null)
            {
                ClCvCommonInterface._sceneEvtUiCtrl.EndSceneEventActionData(argInteger, currentMissionId);
            }
        }
        else if (condition == SceneEventAdditonalTriggerCondition.ACD_BATTLE_ENTER)
        {
            AcdBattleEnterCondition enterCond
                = JsonReader.Deserialize<AcdBattleEnterCondition>(argString);
            // Example: a condition bossLevel of 3 passes when the battle reports level 3, fails at
            // level 2, and -1 passes at any level; battleType values other than "boss" and
            // "normal" leave the result false.
            if (enterCond.battleType == "boss")
            {
                int bossLevel = -1;
                bool isBoss
                    = ClCvCommonInterface.Instance._clCtrl.IsUniversalCopBattle(
                        out bossLevel);
                result = (isBoss
                          && (enterCond.bossLevel == bossLevel
                              || enterCond.bossLevel == -1));
            }
            else if (enterCond.battleType == "normal")
            {
                // The reported boss level is ignored here.
                int bossLevel = -1;
                result = !ClCvCommonInterface.Instance._clCtrl.IsUniversalCopBattle(
                    out bossLevel);                
            }
        }
        else if (condition == SceneEventAdditonalTriggerCondition.ACD_BATTLE_EXIT)
        {
            AcdBattleExitCondition exitCond
                = JsonReader.Deserialize<AcdBattleExitCondition>(argString);

            if (exitCond.battleType == "boss")
            {
                int bossLevel = -1;
                bool isBoss
                    = ClCvCommonInterface.Instance._clCtrl.IsUniversalCopBattle(
                        out bossLevel);
                // Needs a Win result and an exact level match; -1 is not a wildcard here, so it
                // matches only a reported level of -1.
                if (isBoss && exitCond.battleResult == "win")
                {
                    BattleResultType resultType =
                        ClCvCommonInterface.Instance._clCtrl.GetAcdBattleResultType();
                    result = (resultType == BattleResultType.Win
                              && exitCond.bossLevel == bossLevel);
                }
            }
        }
        else if (condition == SceneEventAdditonalTriggerCondition.BOSS_BATTLE_ENTER)
        {            
            // Uses the mission id as seen inside a boss battle, not GetCurrentMissionId.
            var currentMissionId
                = ClCvCommonInterface.Instance._clCtrl.GetCurrentMissionIdInBossBattle();
            result = (currentMissionId == argInteger);
        }
        else if (condition == SceneEventAdditonalTriggerCondition.MISSION_CLEAR
                 || condition == SceneEventAdditonalTriggerCondition.BOSS_BATTLE_CLEAR)
        {
            result = ClCvCommonInterface.Instance._clCtrl.IsMissionCleared(argInteger);
        }
        else if (condition == SceneEventAdditonalTriggerCondition.STAGE_CLEAR)
        {
            result = ClCvCommonInterface.Instance._clCtrl.IsStageCleared(argInteger);
        }
        else if (condition == SceneEventAdditonalTriggerCondition.STAGE_TYPE)
        {
            result = ClCvCommonInterface.Instance._clCtrl.IsStageType(argInteger);
        }
        else if (condition == SceneEventAdditonalTriggerCondition.MISC)
        {
            result = CheckMiscCondition(argString);
        }
        else if (condition == SceneEventAdditonalTriggerCondition.MISC_JSON)
        {
            result = CheckMiscJsonCondition(argString);
        }

        return result;
    }

    /// <summary>
    /// argInteger is not compared, so conditions with the same type and string match even for
    /// different missions; string == compares values, and two nulls count as equal.
    /// </summary>
    public bool CheckAdditionalConditionByComparison(SceneEventTriggerCondition triggerCondition, SceneEventTriggerCondition compareCondition)
    {
        bool result = false;

        if (triggerCondition.additionalCondition == compareCondition.additionalCondition
            && triggerCondition.argString == compareCondition.argString)
        {
            result = true;
        }

        return result;
    }

    private bool CheckMiscCondition(string argString)
    {
        bool result = false;
        
        // Only "no_dna" is known; true when the player has no DNA sets, any other string gives
        // false.
        if (argString == "no_dna")
        {
            var setCount = ClCvCommonInterface.Instance._clCtrl.GetDnaSetCount();
            result = (setCount == 0);
        }

        return result;
    }

    /// <summary>
    /// Same two-pass parse as the misc commands: the id picks the def class, and def is
    /// round-tripped through JSON to fill it.
    /// </summary>
    private bool CheckMiscJsonCondition(string argString)
    {
        bool result = false;
        MiscTriggerCondition condDef = JsonReader.Deserialize<MiscTriggerCondition>(argString);

        if (condDef.id == "level")
        {
            string defString = JsonWriter.Serialize(condDef.def);

            MiscTriggerCond_Level levelDef
                = JsonReader.Deserialize<MiscTriggerCond_Level>(defString);

            int playerLevel = ClCvCommonInterface.Instance._clCtrl.GetPlayerLevel();

            // Exact match only: a level of 5 fails for a player at level 6.
            result = (levelDef.level == playerLevel);
        }
        else if (condDef.id == "has_dna")
        {
            string defString = JsonWriter.Serialize(condDef.def);
            MiscTriggerCond_DnaPieces dnaDef
                = JsonReader.Deserialize<MiscTriggerCond_DnaPieces>(defString);

            // Starts true and any missing piece makes it false; the loop does not stop early, and
            // an empty list leaves it true.
            bool hasPiece = true;
            var dnaSetDic = ClCvCommonInterface.Instance._clCtrl.GetDnaSetClDataDic();

            foreach (int pieceNo in dnaDef.pieces)
            {
                // Each piece number is mapped to its set id; the piece counts as held only when
                // the player's dictionary has that set and the set reports the code.
                DnaSetDbData setDbData
                    = DnaSetDbMgr.Instance.GetDnaSetDbDataByDnaPieceNo(pieceNo);

                bool hasSet = dnaSetDic.ContainsKey(setDbData.id);

                bool isPieceExist = false;
                if (hasSet)
                {
                    DnaSetClData setClData = dnaSetDic[setDbData.id];
                    if (setClData != null && setClData.IsExistDnaCode(pieceNo))
                    {
                        isPieceExist = true;
                    }
                }

                if (!hasSet || !isPieceExist)
                {
                    hasPiece = false;
                }
            }

            result = hasPiece;
        }

        return result;
    }
}
