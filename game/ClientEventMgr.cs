/*
 * Declares only delegate types, with no state or logic of their own; each one fixes the parameter
 * list that a handler must match. Several share a signature, such as CallbackType and
 * InviteCodeEventCallbackType, and still remain separate types.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region 公開型
/// <summary>
/// The parameter is typed as the base System.EventArgs. A handler that needs data from a derived
/// class has to cast, and a direct cast throws if the caller passed some other EventArgs type.
/// </summary>
public delegate void EventHandlerWithArgs(System.EventArgs eventArgs);

public delegate void CallbackType();

public delegate void EventHandlerWithString(string message);

public delegate void CallbackTypeArg1(int index);

public delegate void CheckAndGetConquestEventCvDataCb(ConquestEventCvData cvData);

public delegate void CheckPreRegisterCodeCallbackType(bool ok);

public delegate void CheckVersionCb(Entity.CheckVersionResult result);

public delegate void ClearSceneEventCallbackType(List<int> rewardIdList, RbSceneEvent sceneEvent);

public delegate void CommandUiDeacivateCbType(CommandUiArgs args);

/// <summary>
/// The first list holds collections whose reward was taken, the second holds the collected cards.
/// </summary>
public delegate void GetCardAlbumEventCbType(List<int> rewardReceivedCollectionList, List<int> collectedCardList);

public delegate void GetStrikeTargetDataCvCb(StrikeTargetDataCv strikeTargetDataCv);

/// <summary>
/// HandleActionCb and StartActionCb take the same three parameters, but an instance of one cannot
/// be assigned to a variable of the other without wrapping it. A method group converts to either
/// type.
/// </summary>
public delegate void HandleActionCb(int sfxInstanceId, SfxEventType sfxEventType, string prefabName);

public delegate void HandleBuyItemSuccessCb(List<string> msgList);

public delegate void HandleClientErrorCb(ClientErrorCode clientErrorCode);

public delegate void HandleMissionEventCb(SmResultDataCv smResultDataCv);

public delegate void InviteCodeEventCallbackType();

public delegate void MiscCmdParserCallback(string miscCmdId);

public delegate void PresentAcceptCb(ClCvEventMgr.ResAcceptGiftEventArgs args);

/// <summary>
/// Takes the zero-based reel index that just stopped.
/// </summary>
public delegate void ReelStopCallbackType(int reelIndex);

public delegate void SfxAnimEventCallback(SfxContainer cont, SfxAnimEventType animEventType);

public delegate void SfxEventCallback(SfxContainer cont, SfxEventType eventType, string slotName);

public delegate void SfxEventCbType(long kaizinCardNo, SfxEventType sfxEventType);

public delegate void StartActionCb(int sfxInstanceId, SfxEventType sfxEventType, string prefabName);

public delegate void StrikeConfirmPopUpUi_ConfirmCbType(PvpTargetDetailData detailData, PvpBattleUiData uiData);
#endregion
