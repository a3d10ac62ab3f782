/*
 * Scene that turns a set-supporter UI request into a server POST. When the response arrives, it
 * applies the returned changes and then notifies the UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class SupporterScene : Scene
{

	public SupporterScene(ClientLogic clientLogic) : base(clientLogic, SceneId.SupporterScene)
	{
	}



	public override void Init()
	{
		base.Init();
	}

	public override void InitHandler()
	{
		base.InitHandler();
		ClCvEventMgr.HandleReqSetSupporterEvent = HandleReqSetSupporterEvent;
	}


	void HandleReqSetSupporterEvent(System.EventArgs eventArgs)
	{
		// Expects ReqSetSupporterEventArgs; the base card, supporter type and supporter numbers
		// below come from it.
		ClCvEventMgr.ReqSetSupporterEventArgs args = eventArgs as ClCvEventMgr.ReqSetSupporterEventArgs;
		
		Entity.SetSupportersParam param = new Entity.SetSupportersParam ();
		param.baseCard	= args._baseKaizinCardNo;
		param.type		= (int)args._supporterType;
		// The supporter numbers are copied into a new list for the request body.
		param.supporters = new List<long> (args._supporterNoList);
		
		// The callback applies the returned unified changes to client state before sending the
		// response event, so listeners see the updated data.
		ClientResource.Post(ClientResource.GetUri("/players/{0}/items/setSupporters", _clientLogic._accountClData._playerId), param
		                    , delegate(Response res) {
			
			Entity.UnifiedChanged unified = JsonFx.Json.JsonReader.Deserialize<Entity.UnifiedChanged>(res.recvString);
			_clientLogic.UpdateUnifiedChanged(unified);
			ClCvEventMgr.SendResSetSupporterEvent(null);

		});	
		
	}

}
