/*
 * Holds static state shared by scene event playback: the settings controller, the current event
 * and a cache of its translated dialogue lines for one language. LoadTranslationDialogueList fills
 * the cache by reading the event's translation file through DbLoader into SceneEventSpeechRecord
 * entries and keeping each record's string in file order. GetCurrentSceneEvent and
 * GetTranslationDialogueList reload only when the cache is missing or was built for another
 * language, while SetCurrentSceneEvent always reloads. The Set methods replace single lines,
 * padding a list with empty strings as needed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;


[ExecuteInEditMode]
public class RbSceneEventMgr
{
    /// <summary>
    /// When true, GetCurrentSceneEvent skips the UI controller and returns whatever
    /// SetCurrentSceneEvent stored.
    /// </summary>
    public static bool _isSceneEventTest = false;

    /// <summary>
    /// Assigned by RbSceneEventSettingCtrl.Awake.
    /// </summary>
    public static RbSceneEventSettingCtrl _setting
    {
        get
        {
            return setting;
        }
        set { setting = value; }
    }

    public static RbSceneEvent GetCurrentSceneEvent(CommonDefine.LangType lang)
    {
        // Outside play mode the stored event is returned unchanged and the cache is left as it is.
        if ((_isSceneEventTest == false) && Application.isPlaying)
        {
            currentSceneEvent = ClCvCommonInterface._sceneEvtUiCtrl._cmdExecuteUiCtrl.GetCurrrentSceneEvent();

            if (translationDialogueList == null || langType != lang)
            {
                LoadTranslationDialogueList(lang);
            }
        }

        return currentSceneEvent;
    }
    
    public static void SetCurrentSceneEvent(CommonDefine.LangType lang, RbSceneEvent sceneEvent)
    {
        currentSceneEvent = sceneEvent;
        LoadTranslationDialogueList(lang);
    }

    public static void LoadTranslationDialogueList(CommonDefine.LangType lang)
    {
        if (currentSceneEvent == null)
        {
            return;
        }

        // The cache is replaced before reading, so a missing file leaves an empty list. langType
        // is updated only on success, so while it still differs from lang each Get call retries
        // the load.
        translationDialogueList = new List<string>();

        TextAsset txtAsset = currentSceneEvent.GetTranslationFile(lang);
        if (currentSceneEvent != null && txtAsset != null)
        {
            List<SceneEventSpeechRecord> speechScpRecordList = new List<SceneEventSpeechRecord>();
            DbLoader<SceneEventSpeechRecord>.LoadFromTextAsset(txtAsset, speechScpRecordList);

            foreach (SceneEventSpeechRecord record in speechScpRecordList)
            {
                string dlgStr = record.GetString();
                translationDialogueList.Add(dlgStr);
            }

            langType = lang;
        }
    }
    
    public static List<string> GetTranslationDialogueList(CommonDefine.LangType lang)
    {
        if (translationDialogueList == null || langType != lang)
        {
            LoadTranslationDialogueList(lang);
        }
        return translationDialogueList;
    }
    
    /// <summary>
    /// Index -1 appends. Otherwise the list grows with empty strings up to translationIndex, then
    /// that slot takes dlgStr. Example: with 2 lines and index 4, slots 2, 3 and 4 are added and
    /// slot 4 is set; with an empty list and index -1, the index becomes 0 and one slot is added. A
    /// null cache makes this a no-op.
    /// </summary>
    public static void SetTranslationDialogue(int translationIndex, string dlgStr)
    {
        if (translationDialogueList != null)
        {
            if (translationIndex == -1)
            {
                translationIndex = translationDialogueList.Count;
            }

            if (translationDialogueList.Count == 0)
            {
                for (int i = 0; i <= translationIndex; ++i)
                {
                    translationDialogueList.Add(String.Empty);
                }
            }
            else if (translationIndex >= translationDialogueList.Count)
            {
                for (int i = translationDialogueList.Count; i <= translationIndex; ++i)
                {
                    translationDialogueList.Add(String.Empty);
                }
            }

            if (translationIndex < translationDialogueList.Count)
            {
                translationDialogueList[translationIndex] = dlgStr;
            }
        }
    }

    /// <summary>
    /// Dropping the list entirely makes the next Get call reload from the file.
    /// </summary>
    public static void ClearTranslationDialogue()
    {
        if (translationDialogueList != null)
        {
            translationDialogueList.Clear();
            translationDialogueList = null;
        }
    }

    /// <summary>
    /// Same padding rule as SetTranslationDialogue, applied to dialogueKorList; nothing happens
    /// while that list is null.
    /// </summary>
    public static void SetDialogueKor(int dialogeKorIndex, string dlgStr)
    {
        if (dialogueKorList != null)
        {
            if (dialogeKorIndex == -1)
            {
                dialogeKorIndex = dialogueKorList.Count;
            }

            if (dialogueKorList.Count == 0)
            {
                for (int i = 0; i <= dialogeKorIndex; ++i)
                {
                    dialogueKorList.Add(String.Empty);
                }
            }
            else if (dialogeKorIndex >= dialogueKorList.Count)
            {
                for (int i = dialogueKorList.Count; i <= dialogeKorIndex; ++i)
                {
                    dialogueKorList.Add(String.Empty);
                }
            }

            if (dialogeKorIndex < dialogueKorList.Count)
            {
                dialogueKorList[dialogeKorIndex] = dlgStr;
            }
        }
    }

    public static void ClearDialogueKorList()
    {
        if (dialogueKorList != null)
        {
            dialogueKorList.Clear();
            dialogueKorList = null;
        }
    }

    // member vars.
    private static RbSceneEventSettingCtrl setting;
    private static RbSceneEvent currentSceneEvent;

    private static List<string> translationDialogueList;
    private static List<string> dialogueKorList;

    /// <summary>
    /// Language the cache was last successfully loaded for.
    /// </summary>
    private static CommonDefine.LangType langType;
}
