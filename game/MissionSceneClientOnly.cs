/*
 * Subclass of MissionScene that only passes its construction through to the base.
 */
using UnityEngine;

public class MissionSceneClientOnly : MissionScene
{
    
    public MissionSceneClientOnly(ClientLogic clientLogic, InGameScene inGameScene)
        : base(clientLogic, inGameScene)
    {
    }

}
