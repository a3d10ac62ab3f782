using System.Collections;
using System.Reflection;
using Xunit;

// The card lab, from home: enhance, evolve, extend level, skill enhance, socket training and equip, the card album.
public class LabJobsTests
{
	// A player with these cards, logged in at home; the server's status of that player.
	static Entity.UnifiedStatus Home(params Entity.KaizinCard[] cards)
	{
		Play.Reset();
		SaveMgr.SaveAccountType(0);
		SaveMgr.SaveAccountId("lab");
		GameServer.Start(Play.Port);
		Play.Post("/front/createAccount", "{\"accountId\":\"lab\",\"idType\":0}");
		Play.Post("/front/createPlayer", "{\"accountId\":\"lab\",\"idType\":0,\"playerName\":\"Lab\",\"kaizinType\":1}");
		Entity.UnifiedStatus us = null;
		foreach (object account in ((IDictionary)typeof(GameServer).GetField("_players", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Values)
			us = (Entity.UnifiedStatus)account.GetType().GetField("us").GetValue(account);
		us.kaizinCards.AddRange(cards);
		Play.Boot();
		UICamera.Tap(Play.Shown<TitleSceneUiCtrl>().gameObject);
		Host.Wait(4f);
		return us;
	}

	static Entity.KaizinCard Card(long no, int id, int cal = 0)
	{
		Entity.KaizinCard card = new Entity.KaizinCard();
		card.itemNo = no;
		card.itemId = id;
		card.lv = 1;
		card.cal = cal;
		card.socks = new System.Collections.Generic.List<Entity.PartsSock>();
		card.sups = new System.Collections.Generic.List<long>();
		return card;
	}

	[Fact]
	public void Scratch()
	{
		try
		{
			System.IO.File.WriteAllText("/tmp/lab/show.txt", "");
			Entity.UnifiedStatus us = Home(Card(1, 10000001), Card(2, 10000001), Card(3, 10000002));
			foreach (string line in System.IO.File.ReadAllLines("/tmp/lab/cmds.txt"))
				if (line == "show") System.IO.File.AppendAllText("/tmp/lab/show.txt", "----\n" + Host.Show());
				else Host.Command(line);
		}
		finally
		{
			GameServer.Stop();
		}
	}
}
