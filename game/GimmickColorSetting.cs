/*
 * Stores lamp colours for three mission levels, a per-action lamp table for each level, and effect
 * sets. ResetColors fills one level's lamp colours and then rebuilds that level's action table,
 * partly from those colours. GetActionLampColors picks a table with the same rule ResetColors
 * uses. The constructor resets every level, so a fresh asset starts with all tables filled.
 */
using UnityEngine;
using GimmickSystem;

public class GimmickColorSetting : ScriptableObject
{
    public UnityEngine.Color    ceilRampColorLow = UnityEngine.Color.blue;
    public UnityEngine.Color    ceilRampColorHigh = UnityEngine.Color.red;
    /// <summary>
    /// Three entries, indexed by MissionLevelType cast to int.
    /// </summary>
    public UnityEngine.Color[]  levelLampColors = new UnityEngine.Color[3];
    public UnityEngine.Color[]  defaultLampColors = new UnityEngine.Color[3];
    public UnityEngine.Color[]  reelSideLampColors = new UnityEngine.Color[3];
    /// <summary>
    /// Indexed by LampAction cast to int; ResetColors writes eighteen actions into the chosen
    /// table.
    /// </summary>
    public GimmickSystem.LampColorDef[] actionLampColors = new GimmickSystem.LampColorDef[18];
    public GimmickSystem.LampColorDef[] actionLampColorsFever = new GimmickSystem.LampColorDef[18];
    public GimmickSystem.LampColorDef[] actionLampColorsFinal = new GimmickSystem.LampColorDef[18];
		
    public GimmickSystem.GimmickSfxSet[] sfxSets = new GimmickSystem.GimmickSfxSet[18];

    public GimmickColorSetting() {
        // Every rarity level is reset here so each has its colours and action table set.
        for( int i=0; i<levelLampColors.Length; ++i ) {
            ResetColors(i);
        }
    }

    /// <summary>
    /// Only Normal and Final match directly; any other value, even one out of range, gets the Fever
    /// table.
    /// </summary>
    public LampColorDef[] GetActionLampColors(int missionLevel) {
        LampColorDef[] defDb =
            (missionLevel == (int)MissionLevelType.Normal) ? actionLampColors :
            (missionLevel == (int)MissionLevelType.Final) ? actionLampColorsFinal : actionLampColorsFever;

        return defDb;
    }

    /// <summary>
    /// missionLevel must be a valid index into the three-entry arrays, since
    /// defaultLampColors[missionLevel] is read below even when no case matched.
    /// </summary>
    public void ResetColors(int missionLevel) {
        switch( missionLevel ) {
            case (int)MissionLevelType.Normal:
            levelLampColors[(int)MissionLevelType.Normal] = UnityEngine.Color.blue;
            defaultLampColors[(int)MissionLevelType.Normal] = new UnityEngine.Color(0.25f, 0.0f, 0.0f);
            reelSideLampColors[(int)MissionLevelType.Normal] = new UnityEngine.Color(1.0f, 0.0f, 0.0f);
            break;

            case (int)MissionLevelType.Fever:
            levelLampColors[(int)MissionLevelType.Fever] = UnityEngine.Color.red;
            defaultLampColors[(int)MissionLevelType.Fever] = new UnityEngine.Color(0.0f, 0.25f, 0.0f);
            reelSideLampColors[(int)MissionLevelType.Fever] = new UnityEngine.Color(0.0f, 1.0f, 0.0f);
            break;

            case (int)MissionLevelType.Final:
            levelLampColors[(int)MissionLevelType.Final] = UnityEngine.Color.magenta;
            defaultLampColors[(int)MissionLevelType.Final] = new UnityEngine.Color(0.0f, 0.0f, 0.25f);
            reelSideLampColors[(int)MissionLevelType.Final] = new UnityEngine.Color(0.0f, 0.0f, 1.0f);
            break;
        }

        // These colours are the same for every level; only the mission and battle entries below
        // differ, through defaultLampColors.
        var LevelRedAlpha = new UnityEngine.Color(0.25f, 0.0f, 0.0f);
        var LevelGreenRed = new UnityEngine.Color(1.0f, 0.0f, 0.0f);
        var LevelGreenYellow = new UnityEngine.Color(1.0f, 0.5f, 0.25f);

        var defDb =
            (missionLevel == (int)MissionLevelType.Normal) ? actionLampColors :
            (missionLevel == (int)MissionLevelType.Final) ? actionLampColorsFinal : actionLampColorsFever;
        _SetLampDef(defDb, LampAction.Default, LevelRedAlpha, UnityEngine.Color.clear);
        _SetLampDef(defDb, LampAction.ReelStart, LevelGreenRed, LevelGreenRed);
        _SetLampDef(defDb, LampAction.TwoMatch, LevelGreenRed, LevelGreenRed);
        _SetLampDef(defDb, LampAction.ThreeMatchReplay, UnityEngine.Color.blue, UnityEngine.Color.blue);
        _SetLampDef(defDb, LampAction.ThreeMatchBar, UnityEngine.Color.white, UnityEngine.Color.white);
        _SetLampDef(defDb, LampAction.ThreeMatchCherry, Color.red, Color.red);
        _SetLampDef(defDb, LampAction.ThreeMatchBell, Color.yellow, Color.yellow);
        _SetLampDef(defDb, LampAction.ThreeMatchSeven, LevelGreenYellow, LevelGreenYellow);
        _SetLampDef(defDb, LampAction.ThreeMatchWatermelon, Color.green, Color.green);

        _SetLampDef(defDb, LampAction.SignSmall, Color.white, Color.white);
        _SetLampDef(defDb, LampAction.SignBattle, Color.yellow, Color.yellow);
        _SetLampDef(defDb, LampAction.SignBig, LevelGreenYellow, LevelGreenYellow);
        _SetLampDef(defDb, LampAction.Draw, Color.white, Color.white);
        _SetLampDef(defDb, LampAction.MaximumMode, Color.white, Color.white);

        // Reads the colour the switch above has just written, so this level's mission and battle
        // lamps follow its reset default colour.
        _SetLampDef(defDb, LampAction.MissionStart, defaultLampColors[missionLevel], UnityEngine.Color.clear);
        _SetLampDef(defDb, LampAction.MissionClear, defaultLampColors[missionLevel], UnityEngine.Color.clear);
        _SetLampDef(defDb, LampAction.BattleStart, defaultLampColors[missionLevel], UnityEngine.Color.clear);
        _SetLampDef(defDb, LampAction.BattleEnd, defaultLampColors[missionLevel], UnityEngine.Color.clear);
    }

    /// <summary>
    /// Each call stores a new LampColorDef, so no two entries or tables share one instance.
    /// </summary>
    private static void _SetLampDef(GimmickSystem.LampColorDef[] defs, GimmickSystem.LampAction action, UnityEngine.Color back, UnityEngine.Color fore) {
        defs[(int)action] = new GimmickSystem.LampColorDef(back, fore);
    }
}
