// Stands in for the game's server: mission areas, mission rooms (slot machine missions) and the battles inside them.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using JsonFx.Json;

public static partial class GameServer
{
	// "missionAreas/{area}/get" and "missionAreas/{mission}/unlock"
	static string MissionAreaAnswer(Account account, string path, ref int status)
	{
		Match m = Regex.Match(path, @"^missionAreas/(\d+)/(get|unlock)$");
		if (!m.Success)
		{
			return Error(ErrorDefine.NOT_IMPLEMENTED, path, ref status);
		}
		int id = int.Parse(m.Groups[1].Value);
		if (m.Groups[2].Value == "get")
		{
			Entity.MissionArea area = MissionAreaOf(account, id);
			return (area == null) ? Error(ErrorDefine.ELEMENT_NOT_FOUND, path, ref status) : JsonWriter.Serialize(area);
		}
		MissionRecord record = Load<MissionRecord>("MissionDb").Find(r => r.id == id);
		if (record == null || record.reqTickets <= 0)
		{
			return Error(ErrorDefine.INVALID_PARAM, path, ref status);
		}
		Entity.Mission mission = MissionOf(account, record);
		if (!mission.locked)
		{
			return Error(ErrorDefine.DUPLICATED_ACTION, path, ref status);
		}
		if (account.player.hiramekiPnt < record.reqTickets)
		{
			return Error(ErrorDefine.CONDITION_NOT_MATCH, path, ref status);
		}
		account.player.hiramekiPnt -= record.reqTickets;
		mission.locked = false;
		Entity.UnifiedChanged uc = new Entity.UnifiedChanged();
		uc.hiramekiPnt = new Entity.IntChanged { delta = -record.reqTickets, now = account.player.hiramekiPnt };
		uc.missionStages = new List<Entity.MissionStage> { MissionStageOf(account, record.stageId) };
		return JsonWriter.Serialize(uc);
	}

	// the player's progress in an area, kept with the unified status' area heads; null for an unknown area
	static Entity.MissionArea MissionAreaOf(Account account, int areaId)
	{
		Entity.MissionArea area = account.us.missionAreaHeads.Find(a => a.id == areaId);
		AreaRecord record = (area == null) ? Load<AreaRecord>("MissionAreaDb").Find(r => r.id == areaId) : null;
		if (record != null)
		{
			area = new Entity.MissionArea();
			area.id = areaId;
			area.heroes = new List<int>(new int[record.heroes.Count]);
			area.stages = new List<Entity.MissionStage>();
			account.us.missionAreaHeads.Add(area);
		}
		return area;
	}

	static Entity.MissionStage MissionStageOf(Account account, int stageId)
	{
		Entity.MissionArea area = MissionAreaOf(account, stageId / 100000 * 100000);
		Entity.MissionStage stage = area.stages.Find(s => s.id == stageId);
		if (stage == null)
		{
			stage = new Entity.MissionStage();
			stage.id = stageId;
			stage.cards = new List<int>(new int[Load<StageRecord>("MissionStageDb").Find(r => r.id == stageId).cards.Count]);
			stage.missions = new List<Entity.Mission>();
			area.stages.Add(stage);
		}
		return stage;
	}

	static Entity.Mission MissionOf(Account account, MissionRecord record)
	{
		Entity.MissionStage stage = MissionStageOf(account, record.stageId);
		Entity.Mission mission = stage.missions.Find(x => x.id == record.id);
		if (mission == null)
		{
			mission = new Entity.Mission();
			mission.id = record.id;
			mission.locked = record.reqTickets > 0;
			mission.lv = -1;
			mission.cards = new List<int>(new int[(record.cards == null) ? 0 : record.cards.Count]);
			stage.missions.Add(mission);
		}
		return mission;
	}
}
