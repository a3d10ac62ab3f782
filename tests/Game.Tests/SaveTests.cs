using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The local save the title's re-login rests on: encrypted PlayerPrefs keyed by NonBundle/SafeSaveData.
public class SaveTests
{
	[Fact]
	public void AccountIsReadBackAfterRestartAndStoredEncrypted()
	{
		Play.Reset();
		SaveMgr.SaveAccountType(0);
		SaveMgr.SaveAccountId("guest-3f2a9c");
		SaveMgr.SavePassword("secret-pw");
		StandInPlayer.Init(Path.Combine(Play.Repo, "game"), Play.Prefs);

		Assert.Equal(0, SaveMgr.LoadAccountType());
		Assert.Equal("guest-3f2a9c", SaveMgr.LoadAccountId());
		Assert.Equal("secret-pw", SaveMgr.LoadPassword());
		string file = File.ReadAllText(Play.Prefs);
		Assert.DoesNotContain("guest-3f2a9c", file);
		Assert.DoesNotContain("account_id", file);
	}

	// The mission a login resumes is saved as JSON of some hundred characters: it must come back whole.
	[Fact]
	public void MissionSaveIsReadBackWhole()
	{
		Play.Reset();
		InGameSaveData mission = new InGameSaveData();
		mission._missionLv = 3;
		mission._coin = 123456789L;
		mission._kaizinCardIdList = new List<int>();
		for (int i = 0; i < 40; i++) mission._kaizinCardIdList.Add(1000 + i);
		SaveMgr.SaveMission(mission);

		InGameSaveData read = SaveMgr.LoadMission();
		Assert.Equal(mission._coin, read._coin);
		Assert.Equal(mission._kaizinCardIdList, read._kaizinCardIdList);
	}
}
