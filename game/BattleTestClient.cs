/*
 * Shared startup for battle test scenes. It loads view constants from a JSON resource and gives
 * the network layer a custom response built from inspector-set cards and equipment. It then sets
 * up the popup and scene-event UIs and the client logic, and sends a login. Subclasses supply
 * HandleResLogInEvent, which runs when the login answers and starts their own battle flow.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static Entity;
using JsonFx.Json;

public abstract class BattleTestClient : MonoBehaviour {
	public PopUpUiManager	_PopUpUiManager;
	public SceneEventUiNewCtrl	_SceneEventUiCtrl;
	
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
	protected abstract void HandleResLogInEvent(EventArgs eventArgs);

	void Awake()
	{
		// Clears the scene-test flag; SceneTestClient sets the same flag to true.
		RbDebug._isSceneTest = false;
	}
	
	void Start () {
		// Set before the network system is initialised and before the custom response data is
		// handed to it below.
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
			// Cards past the end of _KaizinCardCalList keep cal 0, e.g. three IDs and one cal
			// value [5] give cal values [5, 0, 0]; itemNo counts from 1.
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
		
		// Login is sent last, after the UIs and client logic are set up, so subclass login
		// handlers find them ready.
		ClCvEventMgr.ReqLogInEventArgs reqLogInEventArgs = new ClCvEventMgr.ReqLogInEventArgs(2, "1", false, null);
		ClCvEventMgr.SendReqLogInEvent (reqLogInEventArgs, HandleResLogInEvent);
	}
}
