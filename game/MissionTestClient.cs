/*
 * Test scene for the mission UI. On start it loads view constants from JSON and gives the network
 * layer a custom response built from inspector-set cards and equipment. It then sets up the popup
 * and scene-event UIs and the client logic, mutes all sound, and logs in. The login callback
 * enters a fixed mission, and that answer opens the mission UI with data for the same mission ID.
 * The setup repeats BattleTestClient's Start without deriving from it, so changes there are not
 * picked up here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static Entity;
using JsonFx.Json;

public class MissionTestClient : MonoBehaviour {
	public PopUpUiManager	_PopUpUiManager;
	public SceneEventUiNewCtrl	_SceneEventUiCtrl;
	public MissionUiCtrl	_MissionUiCtrl;
	
	public UILabel			_KaizinTypeLb;
	public UILabel			_OffensePowerLb;
	public UILabel			_DefensePowerLb;

	public int[]			_KaizinCardDbIdList;
	public int[]			_KaizinCardCalList;
	public int				_KaizinType;
	public int				_WeaponPartsCardDbId;
	public int				_ArmorPartsCardDbId;
	public int				_AccessoryPartsCardDbId;
	public int				_CostumeDbId;
 
	private	ClientLogic		_clientLogic;
	void Awake()
	{
		// Clears the scene-test flag that SceneTestClient sets to true.
		RbDebug._isSceneTest = false;
	}
	
	void Start () {
		// Set before the network system is initialised and before the custom response data is
		// handed to it.
		RbDebug._setting._useCustomRecvData = true;
		NetworkSystem.instance.Init(null);
		
		string	clientViewConstDataPath = ResourcesPath.GetDataPath("ClientViewConstData");
		TextAsset	viewTextAsset = RbResources.Instance.Load(clientViewConstDataPath, typeof(TextAsset), false) as TextAsset;
		ClientViewConst._data = JsonReader.Deserialize<ClientViewConstData>(viewTextAsset.text);
		
		List<Entity.KaizinCard>	kaizinCardList = new List<Entity.KaizinCard>();
		for(int index = 0; index < _KaizinCardDbIdList.Length; index++)
		{
			Entity.KaizinCard	kaizinCard = new Entity.KaizinCard{ 
				itemNo = index + 1,
				itemId = _KaizinCardDbIdList[index]
			};
			// Cards past the end of _KaizinCardCalList keep cal 0; itemNo counts from 1.
			kaizinCard.cal = 0;
			if(index < _KaizinCardCalList.Length){
				kaizinCard.cal = _KaizinCardCalList[index];
			}
			kaizinCardList.Add(kaizinCard);
		}
		
		NetworkSystem.instance.UpdateCustomResData(
			new GetUnifiedDataResData(
						kaizinCardList, _KaizinType,
						_WeaponPartsCardDbId,	_ArmorPartsCardDbId,
		                _AccessoryPartsCardDbId,	_CostumeDbId));

		_PopUpUiManager.Init(null);
		_PopUpUiManager.Activate();
		_SceneEventUiCtrl.Init(null);
		_clientLogic = new ClientLogic();
		_clientLogic.Init();
		// Turns sound off, stops anything playing and zeroes BGM and SE volume, all after the
		// client logic is initialised and before login.
		ClientViewConst._setupData._soundOn = false;
		ClientViewConst._soundMgrCtrl.SoundAllStop();
		ClientViewConst._soundMgrCtrl.BgmVolume = 0;
		ClientViewConst._setupData.SeVolume = 0;
		
		ClCvEventMgr.ReqLogInEventArgs reqLogInEventArgs = new ClCvEventMgr.ReqLogInEventArgs(2, "1", false, null);
		ClCvEventMgr.SendReqLogInEvent (reqLogInEventArgs, HandleResLogInEvent);
	}

	protected void HandleResLogInEvent(EventArgs eventArgs)
	{
		// The same mission ID is built into MissionUiData below, so the two must change together.
		ClCvEventMgr.ReqEnterMissionEventArgs reqEnterMissionEventArgs = new ClCvEventMgr.ReqEnterMissionEventArgs(1101001, 0);
		ClCvEventMgr.SendReqEnterMissionEvent (HandleResEnterMissionEvent, reqEnterMissionEventArgs);
	}
	
	private void HandleResEnterMissionEvent(EventArgs eventArgs)
	{
		// The response arguments are ignored; the UI data is built locally.
		_MissionUiCtrl.Init(null);
		_MissionUiCtrl.Activate();
		_MissionUiCtrl.ActivateAndUpdateAfterMove(
			new MissionUiData(1101001, UiId.MissionSelectSceneUi, BattleResultType.InvalidResultType, 0, false, false, 0));
	}
}
