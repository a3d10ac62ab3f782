/*
 * Holds one serializable step of a scripted scene event: a type plus optional payload objects,
 * with dialogue text looked up in per-language translation lists. The type-taking constructor
 * creates only the payload that type needs, and the copy constructor clones each payload that is
 * present. The dialogue text is not stored in the command. Its index is the command's position
 * among the event's DIALOGUE commands plus a per-language base from the event, and RbSceneEventMgr
 * holds the lists that are read and written at that index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

[Serializable]
public class RbCommand
{
    public RbCmdType type;
    public int speakerId;
    public String dialogCapId;
    public String description;
    public RbCmdImageInfo imageInfo;
    public RbCmdSfxInfo sfxInfo;
    public bool on;
    public bool isSkipPoint;
    public bool hasMissionBattleInfo;

    /// <summary>
    /// HideInInspector keeps these fields out of Unity's default inspector, but they are still
    /// serialized. dlgKor is private and is serialized through SerializeField.
    /// </summary>
    [HideInInspector]
    public RbCmdUiIndicateInfo indicateInfo = null;
    [HideInInspector]
    public RbCmdMoveUiInfo moveUiInfo = null;
    [HideInInspector]
    public RbCmdMissionBattleInfo missionBattleInfo = null;
    [HideInInspector]
    public RbCmdDialogueInfo dialogueInfo = null;
    [HideInInspector]
    public String stringValue;
    [SerializeField]
    private String dlgKor;
    [HideInInspector]
    public bool foldout = false;

    /// <summary>
    /// Plain fields are copied directly, and each payload is cloned only when present, then cast
    /// with as, which yields null if Clone returns another type. The copy is a new object, so the
    /// translation index lookup finds it only once it is itself in an event's command list.
    /// </summary>
    public RbCommand(RbCommand other)
    {
        this.type = other.type;
        this.speakerId = other.speakerId;
        this.dialogCapId = other.dialogCapId;
        this.stringValue = other.stringValue;
        this.description = other.description;
        this.dlgKor = other.dlgKor;

        if (other.imageInfo != null) {
            this.imageInfo = other.imageInfo.Clone() as RbCmdImageInfo;
        }

        if (other.sfxInfo != null)
        {
            this.sfxInfo = other.sfxInfo.Clone() as RbCmdSfxInfo;
        }

        if (other.indicateInfo != null) {
            this.indicateInfo = other.indicateInfo.Clone() as RbCmdUiIndicateInfo;
        }

        if (other.moveUiInfo != null) {
            this.moveUiInfo = other.moveUiInfo.Clone() as RbCmdMoveUiInfo;
        }

        if (other.missionBattleInfo != null) {
            this.missionBattleInfo = other.missionBattleInfo.Clone() as RbCmdMissionBattleInfo;
        }

        if (other.dialogueInfo != null) {
            this.dialogueInfo = other.dialogueInfo.Clone() as RbCmdDialogueInfo;
        }

        this.on = other.on;
        this.isSkipPoint = other.isSkipPoint;
        this.foldout = other.foldout;

        this.hasMissionBattleInfo = other.hasMissionBattleInfo;
    }

    public RbCommand() {}

    /// <summary>
    /// Each payload is created only for its matching type, so all others stay null. MISC_CMD starts
    /// with an empty stringValue, and a DIALOGUE command has no text until SetDialogeStr stores
    /// some at its index.
    /// </summary>
    public RbCommand(RbCmdType type)
    {
        this.type = type;

        if (type == RbCmdType.DIALOGUE)
        {
            dialogueInfo = new RbCmdDialogueInfo();
        }

        if (type == RbCmdType.SHOW_IMAGE)
        {
            imageInfo = new RbCmdImageInfo();
        }

        if (type == RbCmdType.SHOW_SFX)
        {
            sfxInfo = new RbCmdSfxInfo();
        }

        if (type == RbCmdType.UI_INDICATE)
        {
            indicateInfo = new RbCmdUiIndicateInfo();
        }

        if (type == RbCmdType.MOVE_UI)
        {
            moveUiInfo = new RbCmdMoveUiInfo();
        }

        if (type == RbCmdType.MISC_CMD)
        {
            stringValue = string.Empty;
        }
    }

    /// <summary>
    /// In play mode the language argument is ignored and the device setup country is used.
    /// </summary>
    public String GetDialogueStr([Optional, DefaultParameterValue(CommonDefine.LangType.Kor)]CommonDefine.LangType language)
    {
        String result = String.Empty;

        // Application.isPlaying is false in the editor outside play mode, and there the caller's
        // language is used.
        if( Application.isPlaying )
        {
            result = GetTranslatedDlg( ClientViewConst._setupData._country );
        }
        else
        {
            result = GetTranslatedDlg(language);
        }

        return result;
    }

    /// <summary>
    /// The index is this command's position among the current event's DIALOGUE commands plus the
    /// base; a command not in that event gives -1 plus the base.
    /// </summary>
    public void SetDialogeStr(String dlgStr,[Optional, DefaultParameterValue(CommonDefine.LangType.Kor)]CommonDefine.LangType lang)
    {
        // The write goes to whichever event RbSceneEventMgr reports as current for lang, at this
        // command's position in that event.
        int index = GetTranslationIndex(lang);
        RbSceneEventMgr.SetTranslationDialogue(index, dlgStr);
    }

    private String GetTranslatedDlg(CommonDefine.LangType lang)
    {
        String result = String.Empty;

        // Without a current event for this language, the result stays an empty string.
        RbSceneEvent sceneEvent = RbSceneEventMgr.GetCurrentSceneEvent(lang);

        if (sceneEvent != null)
        {
            // Other languages always yield an empty string.
            if( lang == CommonDefine.LangType.Kor    ||
                lang == CommonDefine.LangType.Jpn     ||
                lang == CommonDefine.LangType.Eng      ||
                lang == CommonDefine.LangType.Tcn      ||
                lang == CommonDefine.LangType.Scn      ||
                lang == CommonDefine.LangType.Ger   )
            {
                int index = GetTranslationIndex(lang, sceneEvent);
                List<string> transStrList = RbSceneEventMgr.GetTranslationDialogueList(lang);

                // The list is bounds-checked on both sides; an index below zero, from a command
                // missing in the event, yields an empty string.
                if (transStrList != null && index >= 0 && index < transStrList.Count)
                {
                    result = transStrList[index];
                }
            }
        }

        return result;
    }

    private int GetTranslationIndex(CommonDefine.LangType lang)
    {
        RbSceneEvent sceneEvent = RbSceneEventMgr.GetCurrentSceneEvent(lang);

        // Position counts DIALOGUE commands only, so inserting any other command type does not
        // shift translation lines; IndexOf uses reference equality, so a copied command is not
        // found.
        List<RbCommand> validCommandList = sceneEvent.commandList.FindAll( cmd => cmd.type == RbCmdType.DIALOGUE );

        // For example, with DIALOGUE commands at positions 0, 2 and 5 of commandList, the one at 5
        // is third in the filtered list, giving 2 plus the base.
        int relatedIndex = validCommandList.IndexOf(this);
        int translationIndex = relatedIndex + sceneEvent.GetTranslationIndexBase(lang);

        return translationIndex;
    }

    /// <summary>
    /// Same computation as the overload above, but for an event the caller already holds, so
    /// GetTranslatedDlg looks the event up only once.
    /// </summary>
    private int GetTranslationIndex(CommonDefine.LangType lang, RbSceneEvent sceneEvent)
    {
        List<RbCommand> validCommandList = sceneEvent.commandList.FindAll( cmd => cmd.type == RbCmdType.DIALOGUE );

        int relatedIndex = validCommandList.IndexOf(this);
        int translationIndex = relatedIndex + sceneEvent.GetTranslationIndexBase(lang);

        return translationIndex;
    }
} 
