/*
 * Serves the costume screen by working on the player's costume manager and sending the refreshed
 * costume list or the equipped costume to the view through ClCvEventMgr. Equipping waits for a
 * server response before changing local state, while unequipping is applied locally only.
 */
#region use

using System;
using System.Collections.Generic;
using JsonFx.Json;

#endregion

public class CostumeScene : Scene
{
	public CostumeScene(ClientLogic clientLogic) : base(clientLogic, SceneId.CostumeScene)
	{
		// nop
	}

	public override void Init()
	{
		base.Init();
	}

	public override void InitHandler()
	{
		base.InitHandler();
		ClCvEventMgr.HandleReqCostumeListEvent = HandleReqCostumeListEvent;
		ClCvEventMgr.HandleEquipCostumeEvent = HandleEquipCostumeEvent;
		ClCvEventMgr.HandleReqEquippedCostumeDataEvent = HandleResEquippedCostumeDataEvent;
		ClCvEventMgr.HandleUnequipCostumeEvent = HandleUnequipCostumeEvent;
	}

	private void HandleReqCostumeListEvent(EventArgs eventArgs)
	{
		SendUpdateCostumeListEvent();
	}

	/// <summary>
	/// Posts the chosen costume id. Once a response arrives, it equips the costume locally and
	/// resends the list; the response body is not read.
	/// </summary>
	private void HandleEquipCostumeEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.EquipCostumeEventArgs equipEventArgs = eventArgs as ClCvEventMgr.EquipCostumeEventArgs;

		Entity.ChangeCostumeParam param = new Entity.ChangeCostumeParam();
		// The request parameter holds an int, so the id is cast.
		param.costumeId = (int)equipEventArgs._costumeId;

		var uri = ClientResource.GetUri("/players/{0}/changeCostume", this._clientLogic._accountClData._playerId);
		ClientResource.Post(uri, param, (Response res) =>
		{
			this._clientLogic._player._costumeMgr.EquipCostume(equipEventArgs._costumeId);
			SendUpdateCostumeListEvent();
		});	
	}
	
	/// <summary>
	/// Makes no server request: the costume number is unequipped locally and the list is resent at
	/// once.
	/// </summary>
	private void HandleUnequipCostumeEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.UnequipCostumeEventArgs unequipEventArgs = eventArgs as ClCvEventMgr.UnequipCostumeEventArgs;
		this._clientLogic._player._costumeMgr.UnequipCostume(unequipEventArgs._costumeNo);
		SendUpdateCostumeListEvent();
	}

	/// <summary>
	/// With nothing equipped, it sends costume id -1 and the player's own leader id.
	/// </summary>
	private void HandleResEquippedCostumeDataEvent(EventArgs eventArgs)
	{
		Costume costume = this._clientLogic._player._costumeMgr.GetEquipCostume();
		ClCvEventMgr.SendResEquippedCostumeDataEvent(costume == null ? new ClCvEventMgr.ResEquippedCostumeDataEventArgs(-1L, this._clientLogic._player._leaderId)
			: new ClCvEventMgr.ResEquippedCostumeDataEventArgs(costume._id, costume._leaderId));
	}

	/// <summary>
	/// Costume リスト情報をわたす
	/// </summary>
	private void SendUpdateCostumeListEvent()
	{
		// GetCostumeList fills this freshly created list, which is then sent to the view.
		List<CostumeDataCv> costumeList = new List<CostumeDataCv>();
		this._clientLogic._player._costumeMgr.GetCostumeList(costumeList);
		ClCvEventMgr.SendResCostumeListEvent(new ClCvEventMgr.ResCostumeListEventArgs(costumeList));
	}
}
