/*
 * Describes one scripted scene event as a Unity component: its ids, speakers, command list,
 * trigger conditions and links to preceding and following events. Localized dialogue is reached
 * through an attached RbSceneEventText, where each language entry holds one file per leader kind.
 * GetTranslationFile and SetTranslationFile both pick that slot from leaderKaizinType, so the
 * property must be set before either is called. Clone builds a new event with fresh speaker and
 * command copies, while sharing the trigger condition, the follow-up event and the elements of the
 * condition and preceding lists. Each small Serializable info class below returns a new instance
 * from Clone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RbSceneEvent : MonoBehaviour, ICloneable
{
    public int id;
    public String sceneName;
    public String desc;
    public SpeakerInfo[] speakerList;
    /// <summary>
    /// GetDialogueCount counts the DIALOGUE entries here, and Clone rebuilds each entry through the
    /// RbCommand copy constructor.
    /// </summary>
    public List<RbCommand> commandList;
    public bool isPreLoginEvent;
    /// <summary>
    /// Kept out of the inspector; Clone copies this reference, so a clone shares the same condition
    /// object.
    /// </summary>
    [HideInInspector]
    public SceneEventTriggerCondition triggerCondition = null;

    public RbSceneEventText rbSceneEventText;
    /// <summary>
    /// One base for every language: GetTranslationIndexBase returns it whatever langType is passed.
    /// </summary>
    public int translationIndexBase;

    /// <summary>
    /// RbSceneEventSettingCtrl.GetSceneEventId compares this key with each resource's sceneEventKey
    /// to find the event's position in its lists.
    /// </summary>
    public String sceneEventKey;
    public bool donActivate = false;
    public bool donActivateInAutoControl = false;
    public bool notClearType = false;
    public bool skipable = false;

    /// <summary>
    /// Selects which per-leader file slot the translation getter and setter use; a value other than
    /// Super, Mechanic or Occult matches no slot, so GetTranslationFile returns null.
    /// </summary>
    public KaizinType leaderKaizinType { get; set; }
    /// <summary>
    /// Finds the entry for langType, then takes the file matching the leader kind; the three checks
    /// are separate ifs, but at most one can match. An unlisted language returns null. Example: a
    /// non-Kor language with a Mechanic leader yields that entry's _mechanicFile, then reloads it
    /// by name when bundles are active.
    /// </summary>
    public TextAsset GetTranslationFile(CommonDefine.LangType langType)
    {
        TextAsset result = null;

        // FindIndex returns the first match, so if two entries share a language only the earlier
        // one is read.
        int index = rbSceneEventText.translationFileInfoList.FindIndex( temp => temp._langType == langType);

        if (index != -1)
        {
            TextAssetByLang transAssetByLang = rbSceneEventText.translationFileInfoList[index];

            if (leaderKaizinType == KaizinType.Super)
            {
                result = transAssetByLang._superFile;
            }

            if (leaderKaizinType == KaizinType.Mechanic)
            {
                result = transAssetByLang._mechanicFile;
            }

            if (leaderKaizinType == KaizinType.Occult)
            {
                result = transAssetByLang._occultFile;
            }
        }

        // With bundles in use, non-Korean files for Mechanic and Occult leaders are reloaded by
        // asset name through RbResources, so the inspector reference acts only as a name; a
        // missing entry leaves result null.
        if (RbResources.Instance._bundleCachingLoader != null)
        {
            if (GameOption.Instance._useBundle)
            {
                if (langType != CommonDefine.LangType.Kor)
                {
                    if (leaderKaizinType != KaizinType.Super && result != null)
                    {
                        // The load result is cast with as, so anything that is not a TextAsset
                        // makes result null.
                        result = RbResources.Instance.Load(result.name, typeof(TextAsset)) as TextAsset;
                    }
                }
            }
        }

        return result;
    }

    public int GetTranslationIndexBase(CommonDefine.LangType langType)
    {
        return translationIndexBase;
    }

    /// <summary>
    /// Writes transFile into the same slot GetTranslationFile reads for this language and leader
    /// kind; when no entry for langType exists nothing is added.
    /// </summary>
    public void SetTranslationFile(CommonDefine.LangType langType, TextAsset transFile)
    {
        int index = rbSceneEventText.translationFileInfoList.FindIndex( temp => temp._langType == langType);

        if (index != -1)
        {
            if (leaderKaizinType == KaizinType.Super)
            {
                rbSceneEventText.translationFileInfoList[index]._superFile = transFile;
            }

            if (leaderKaizinType == KaizinType.Mechanic)
            {
                rbSceneEventText.translationFileInfoList[index]._mechanicFile = transFile;
            }

            if (leaderKaizinType == KaizinType.Occult)
            {
                rbSceneEventText.translationFileInfoList[index]._occultFile = transFile;
            }
        }
    }
    
    public void SetTranslationIndexBase(CommonDefine.LangType langType, int translationIndexBase)
    {
    }
    
    /// <summary>
    /// Only DIALOGUE commands are counted. commandList must be non-null, since foreach over null
    /// throws.
    /// </summary>
    public int GetDialogueCount()
    {
        int dlgCount = 0;

        foreach (RbCommand cmd in commandList)
        {
            if (cmd.type == RbCmdType.DIALOGUE)
            {
                ++dlgCount;
            }
        }

        return dlgCount;
    }

    public object Clone()
    {
        RbSceneEvent clonedEvent = new RbSceneEvent();

        clonedEvent.id = this.id;
        clonedEvent.sceneName = this.sceneName;
        clonedEvent.desc = this.desc;
        clonedEvent.isPreLoginEvent = this.isPreLoginEvent;
        clonedEvent.triggerCondition = this.triggerCondition;
        clonedEvent.translationIndexBase = this.translationIndexBase;
        clonedEvent.donActivate = this.donActivate;
        clonedEvent.notClearType = notClearType;
        clonedEvent.skipable = skipable;
        
        // A null source array becomes an empty array on the copy, not null.
        List<SpeakerInfo> speakerList = new List<SpeakerInfo>();

        if (this.speakerList != null)
        {
            foreach (SpeakerInfo info in this.speakerList)
            {
                speakerList.Add(info.Clone() as SpeakerInfo);
            }
        }
        clonedEvent.speakerList = speakerList.ToArray();
        
        // Likewise a null command list becomes an empty list on the copy.
        clonedEvent.commandList = new List<RbCommand>();

        if (commandList != null)
        {
            foreach (RbCommand cmd in commandList)
            {
                clonedEvent.commandList.Add(new RbCommand(cmd));
            }
        }

        // New containers holding the same element references; a null source list stays null here,
        // unlike speakers and commands.
        if (moreConditionList != null)
        {
            clonedEvent.moreConditionList = new List<SceneEventMoreTriggerCondition>();
            clonedEvent.moreConditionList.AddRange(moreConditionList);
        }

        // The follow-up event is shared, not cloned.
        clonedEvent.followingSceneEvent = followingSceneEvent;

        if (precedingSceneEventList != null)
        {
            clonedEvent.precedingSceneEventList = new List<RbSceneEvent>();
            clonedEvent.precedingSceneEventList.AddRange(precedingSceneEventList);
        }

        return clonedEvent;
    }

    public List<SceneEventMoreTriggerCondition> moreConditionList;

    /// <summary>
    /// Clone keeps these links pointing at the original neighbouring events rather than at clones
    /// of them.
    /// </summary>
    public List<RbSceneEvent> precedingSceneEventList;
    public RbSceneEvent followingSceneEvent;
    public List<int> thumbUiIndicatorItemIdList;
}

[Serializable]
public class RbCmdImageInfo : ICloneable
{
    public Texture2D texture;
    public UIAtlas atlas;
    public String sprite;

    /// <summary>
    /// The copy points at the same texture and atlas assets.
    /// </summary>
    public object Clone()
    {
        return new RbCmdImageInfo
        {
            texture = this.texture,
            atlas = this.atlas,
            sprite = this.sprite
        };
    }
}

[Serializable]
public class RbCmdSfxInfo : ICloneable
{
    public String sfxName;
    public bool keepAlive;

    /// <summary>
    /// sfxName starts as an empty string rather than null.
    /// </summary>
    public RbCmdSfxInfo()
    {
        sfxName = String.Empty;
    }

    public object Clone()
    {
        return new RbCmdSfxInfo
        {
            sfxName = this.sfxName
        };
    }
}

[Serializable]
public class RbCmdUiIndicateInfo : ICloneable
{
    public SceneEventIndicatedTargetId targetId;
    public bool isButton;
    public bool hasItemId;

    public RbCmdUiIndicateInfo()
    {
    }

    public object Clone()
    {
        return new RbCmdUiIndicateInfo
        {
            targetId = this.targetId,
            isButton = this.isButton,
            hasItemId = this.hasItemId
        };
    }
}

[Serializable]
public class RbCmdMoveUiInfo : ICloneable
{
    public SceneEvent_MoveUiId uiToMove;

    public RbCmdMoveUiInfo()
    {
    }

    public object Clone()
    {
        return new RbCmdMoveUiInfo
        {
            uiToMove = this.uiToMove
        };
    }
}

[Serializable]
public class RbCmdMissionBattleInfo : ICloneable
{
    public int conquestValue;
    public CmSlotPattern cmSlotPattern;
    public TacticsMachSlotPattern tmSlotPattern;
    public bool forcedDnaGet;
    public bool forcedCardReward;
	public String cardRewardArgs;

    /// <summary>
    /// cardRewardArgs starts empty rather than null.
    /// </summary>
    public RbCmdMissionBattleInfo()
    {
        cardRewardArgs = String.Empty;
    }

    public object Clone()
    {
        return new RbCmdMissionBattleInfo
        {
            cmSlotPattern = this.cmSlotPattern,
            tmSlotPattern = this.tmSlotPattern,
            conquestValue = this.conquestValue,
            forcedDnaGet = this.forcedDnaGet,
            forcedCardReward = this.forcedCardReward,
            cardRewardArgs = this.cardRewardArgs
        };
    }
}

[Serializable]
public class RbCmdDialogueInfo : ICloneable
{
    public ExpressionType expression;
    public bool isFormatString;
    public String formatArgs;

    /// <summary>
    /// formatArgs starts empty rather than null.
    /// </summary>
    public RbCmdDialogueInfo()
    {
        formatArgs = String.Empty;
    }

    public object Clone()
    {
        return new RbCmdDialogueInfo
        {
            expression = this.expression,
            isFormatString = this.isFormatString,
            formatArgs = this.formatArgs
        };
    }
}
