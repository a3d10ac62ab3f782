/*
 * Runs the misc commands of a scene event, each given as JSON with an "id" string and a "def"
 * object. The outer object is parsed first, then "def" is written back to JSON and read again into
 * the class for that id. Excecute is a coroutine: each command except "idle" finishes without
 * yielding, while "idle" waits frame by frame on the owner's _isIdle flag, which other code can
 * clear to end it early. The callback gets the id once the command has finished.
 */
using System.Collections;
using JsonFx.Json;

/// <summary>
/// def is read as an untyped object; its shape depends on id.
/// </summary>
public class MiscCmdDefinition
{
    public string id;
    public object def;
}

public class MiscCmd_Jump
{
    public int cmdToJump;
}

public class MiscCmd_MoveDraggablePanel
{
    public float moveY;
}

public class MiscCmd_CardReward
{
    public int cardId;
    public string cardType;
}

public class MiscCmd_ServerReward
{
    public int rewardId;
    public string msgCaptionId;
}

public class MiscCmd_Idle
{
    public float idleTime;
}

public class MiscCmd_Akuratsu
{
    public int on;
}

public class MiscCmd_AllOut
{
    public int on;
}

public class SceneEventMiscCmdExcecutor
{
    private SceneEventCommandExecuteUiCtrl _owner;

    /// <summary>
    /// The owner supplies the jump handling and the server-reward, idle and shade state that the
    /// commands change.
    /// </summary>
    public SceneEventMiscCmdExcecutor(SceneEventCommandExecuteUiCtrl owner)
    {
        _owner = owner;
    }

    /// <summary>
    /// Parses the whole string only to read the id.
    /// </summary>
    public static string GetMiscCmdId(string stringValue)
    {
        MiscCmdDefinition miscCmd = JsonReader.Deserialize<MiscCmdDefinition>(stringValue);

        return miscCmd.id;
    }

    public IEnumerator Excecute(RbSceneEvent sceneEvent, string stringValue, MiscCmdParserCallback cb)
    {
        MiscCmdDefinition miscCmd = JsonReader.Deserialize<MiscCmdDefinition>(stringValue);

        if (miscCmd.id == "jump")
        {
            // def comes back as a loose object, so a serialize and deserialize round trip is what
            // fills the typed fields.
            string defString = JsonWriter.Serialize(miscCmd.def);
            MiscCmd_Jump jumpDef = JsonReader.Deserialize<MiscCmd_Jump>(defString);

            _owner.JumpCommand(jumpDef.cmdToJump);
        }
        else if (miscCmd.id == "moveDraggablePanel")
        {
            string defString = JsonWriter.Serialize(miscCmd.def);
            MiscCmd_MoveDraggablePanel movDef = JsonReader.Deserialize<MiscCmd_MoveDraggablePanel>(defString);

            // Only the vertical offset is sent; x is always zero.
            CvEventMgr.SendMoveDraggablePanel(
                new CvEventMgr.MoveDraggablePanelEventArgs(new UnityEngine.Vector2(0.0f, movDef.moveY))
                );
        }
        else if (miscCmd.id == "server_reward")
        {
            // Set before the reward event goes out; this class never clears it.
            _owner._isProcessingServerReward = true;
            
            string defString = JsonWriter.Serialize(miscCmd.def);
            MiscCmd_ServerReward rewardDef = JsonReader.Deserialize<MiscCmd_ServerReward>(defString);
            
            ClSvEventMgr.Instance.SendTutorialRewardEvent(
                rewardDef.rewardId, null);            
        }
        else if (miscCmd.id == "battle_card_reward")
        {
            string defString = JsonWriter.Serialize(miscCmd.def);
            MiscCmd_CardReward cardDef = JsonReader.Deserialize<MiscCmd_CardReward>(defString);
            ClCvEventMgr.SendTutorialBattleRewardEvent(
                new ClCvEventMgr.TutorialBattleRewardEventArgs(cardDef));
        }
        else if (miscCmd.id == "idle")
        {
            string defString = JsonWriter.Serialize(miscCmd.def);
            MiscCmd_Idle idleDef = JsonReader.Deserialize<MiscCmd_Idle>(defString);

            // Setting _isIdle lets other code end the wait early by clearing it.
            _owner._isIdle = true;

            // The shade sprite stays hidden while idling and is shown again after the loop,
            // whether the time ran out or the flag was cleared.
            _owner._shadeSp.enabled = false;

            float elapsed = 0.0f;
            // Example: idleTime 2 at 0.5 s frames gives elapsed 0.5, 1.0, 1.5, 2.0, then the loop
            // stops after four yields.
            while (elapsed < idleDef.idleTime && _owner._isIdle)
            {
                elapsed += UnityEngine.Time.deltaTime;

                yield return null;
            }

            _owner._isIdle = false;

            _owner._shadeSp.enabled = true;
        }
        else if (miscCmd.id == "akuratsu")
        {
            string defString = JsonWriter.Serialize(miscCmd.def);
            MiscCmd_Akuratsu akDef = JsonReader.Deserialize<MiscCmd_Akuratsu>(defString);
            
            // Only 1 and 0 change the flag; any other value leaves it as it was.
            if (akDef.on == 1)
            {
                _owner._owner._isAkuratsuTutorial = true;
            }
            else if (akDef.on == 0)
            {
                _owner._owner._isAkuratsuTutorial = false;
            }
        }

        // Runs for every id, including ones that match no branch.
        if (cb != null)
        {
            cb(miscCmd.id);
        }
    }
}
