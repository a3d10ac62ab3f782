using Xunit;

// The name a new player gives at character select: too short or too long is refused before any request;
// a name the server refuses (taken, error 1; invalid, error 3) shows why and keeps the player there.
public class CharSelectTests
{
	[Theory]
	[InlineData("", "input_player_name")]
	[InlineData("ElevenChars", "over_max_player_name_length")]
	[InlineData("Taken", "name_already_exists")]
	[InlineData("   ", "invalid_player_name_type")]
	public void RefusedNameShowsWhyAndStays(string name, string capId)
	{
		Play.Reset();
		SaveMgr.SaveAccountType(0);
		SaveMgr.SaveAccountId("new-player");
		GameServer.Start(Play.Port);
		try
		{
			Play.Post("/front/createAccount", "{\"accountId\":\"other\",\"idType\":0}");
			Play.Post("/front/createPlayer", "{\"accountId\":\"other\",\"idType\":0,\"playerName\":\"Taken\",\"kaizinType\":1}");
			Play.Post("/front/createAccount", "{\"accountId\":\"new-player\",\"idType\":0}");
			Play.Boot();
			UICamera.Tap(Play.Shown<TitleSceneUiCtrl>().gameObject);
			Host.Wait(3f);
			Play.Shown<CharSelectSceneUiCtrl>().HandleClickSelectCharBt(1);
			CharConfirmUiCtrl confirm = Play.Shown<CharConfirmUiCtrl>();
			UICamera.Type(confirm._playerNameIn, name);
			confirm.HandleClickCharConfirmUiConfirmBt();
			Host.Wait(2f);
		}
		finally
		{
			GameServer.Stop();
		}
		Assert.Equal(CapDbMgr.GetCap(capId, 10), Play.Shown<MsgPopUpUiCtrl>()._msgLb.text);
		Assert.Null(Play.Shown<HomeUiCtrl>());
	}
}
