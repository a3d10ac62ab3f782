using System;

/// <summary>
/// A player at home: a fresh engine, the server stand-in on the test's port holding an account with a
/// player (setUp may change its status first), booted and logged in by the title's tap. Dispose stops the server.
/// </summary>
sealed class GameSession : IDisposable
{
	/// <summary>The server's status of the player.</summary>
	public readonly Entity.UnifiedStatus Us;

	public GameSession(string name = "Tester", Action<Entity.UnifiedStatus> setUp = null, bool firstDeck = false)
	{
		Play.Reset();
		SaveMgr.SaveAccountType(0);
		SaveMgr.SaveAccountId(name);
		GameServer.Start(Play.Port);
		Play.Post("/front/createAccount", "{\"accountId\":\"" + name + "\",\"idType\":0}");
		Play.Post("/front/createPlayer", "{\"accountId\":\"" + name + "\",\"idType\":0,\"playerName\":\"" + name + "\",\"kaizinType\":1}");
		foreach (object account in ((System.Collections.IDictionary)typeof(GameServer).GetField("_players", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Values)
			Us = (Entity.UnifiedStatus)account.GetType().GetField("us").GetValue(account);
		// a player holds no card (setUp gives those a test plays) unless the test keeps the first deck the server gives a new player
		if (!firstDeck)
		{
			Us.kaizinCards.Clear();
			Us.cardDeckPool.decks[0].cards.Clear();
			Us.player.equippedItems.Clear();
			Us.cardAlbum.cards = null;
		}
		// a player at home has met the scene events of a new player's first screens (setUp may clear them again)
		Us.tutorials.AddRange(JsonFx.Json.JsonReader.Deserialize<CDBObject<System.Collections.Generic.List<SceneEventResRecord>>>(
			System.IO.File.ReadAllText(System.IO.Path.Combine(Play.Repo, "game", "Resources", "Db", "SceneEventResDb.json"))).records.ConvertAll(r => r.sceneEventKey));
		setUp?.Invoke(Us);
		Play.Boot();
		UICamera.Tap(Play.Shown<TitleSceneUiCtrl>().gameObject);
		Host.Wait(4f);
	}

	public void Dispose()
	{
		GameServer.Stop();
	}
}
