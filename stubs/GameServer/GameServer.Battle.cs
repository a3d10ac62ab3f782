// Stands in for the game's server: the battles fought inside a mission room (boss and accident battles).
using System.Collections.Generic;
using JsonFx.Json;

public static partial class GameServer
{
	// the mission room each player has a battle open in
	static readonly Dictionary<Account, Entity.MissionRoom> _miscBattles = new Dictionary<Account, Entity.MissionRoom>();

	// "miscBattle/begin": the battle opens in the player's mission room
	static string BattleBegin(Account account, string body, ref int status)
	{
		string answer = MissionBattleBegin(account, JsonReader.Deserialize<Entity.BeginMiscBattleParam>(body), ref status);
		if (status == 200)
		{
			_miscBattles[account] = account.us.missionRoom;
		}
		return answer;
	}

	// "miscBattle/end": the open battle closes and pays the room's mission's conspiracy points, up to the player's most
	static string BattleEnd(Account account, ref int status)
	{
		Entity.MissionRoom room;
		if (!_miscBattles.TryGetValue(account, out room) || room != account.us.missionRoom)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, "miscBattle/end", ref status);
		}
		_miscBattles.Remove(account);
		Entity.Player player = account.player;
		int gain = System.Math.Min(Load<MissionRecord>("MissionDb").Find(r => r.id == room.missionId).rewardCsp, account.us.maxCspPnt - player.cspPnt);
		player.cspPnt += gain;
		Entity.EndMiscBattleResult result = new Entity.EndMiscBattleResult();
		result.uc = new Entity.UnifiedChanged();
		result.uc.conspiracyPnt = Changed(gain, player.cspPnt);
		return JsonWriter.Serialize(result);
	}

	// a boss mission's end: its stage's hero as the client reports it; the first clear pays the mission's exp and clear money
	static void BattleBossEnd(Account account, MissionRecord record, Entity.EndMissionParam param, Entity.UnifiedChanged uc)
	{
		if (record.missionType != (int)MissionType.Boss && record.missionType != (int)MissionType.SubBoss)
		{
			return;
		}
		Entity.MissionArea area = MissionAreaOf(account, record.stageId / 100000 * 100000);
		int index = Load<StageRecord>("MissionStageDb").Find(r => r.id == record.stageId).stage - 1;
		if (param.heroContacts == null || index >= param.heroContacts.Count || index >= area.heroes.Count || area.heroes[index] == (int)HeroClearState.Cleared)
		{
			return;
		}
		area.heroes[index] = param.heroContacts[index];
		if (area.heroes[index] == (int)HeroClearState.Cleared)
		{
			Entity.Player player = account.player;
			player.exp += record.rewardExp;
			player.money += record.clearMoneyList[0];
			uc.exp = Changed(uc.exp.delta + record.rewardExp, player.exp);
			uc.money = new Entity.LongChanged { delta = uc.money.delta + record.clearMoneyList[0], now = player.money };
		}
	}
}
