/*
 * Loads skill data lazily, one file per base skill id, and builds caption text describing a skill.
 * The two-argument GetKaizinSkillDb loads the base's file on first use, storing each skill by id
 * and grouping the skills of a base in file order so a level can select one by position. The
 * single-argument lookup reads only what earlier loads stored. GetSkillDescCap joins caption
 * templates for each condition, the duration and each action.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// 怪神ちゃんスキルデータベースManager
/// </summary>
public class KaizinSkillDbMgr : DbMgr
{
	private static KaizinSkillDbMgr _instance;
	
	Dictionary<int, KaizinSkillDb> _dbDic = new Dictionary<int, KaizinSkillDb>();

	
	/// <summary>
	/// スキル進化でいくKeyとListを分開する用
	/// Key:baseSkillId value:List<KaizinSkillDb>
	/// </summary>
	private Dictionary<int, List<KaizinSkillDb>> _skillUpDbDic = new Dictionary<int, List<KaizinSkillDb>>();
	
	/// <summary>
	/// Base skill ids whose files have been read, added before reading so a failing file is not
	/// retried.
	/// </summary>
	private HashSet<int> _loadedKaizinSkillDbs = new HashSet<int>();

	private KaizinSkillDbMgr() : base(DbId.KaizinSkillDb)
	{
	}

	public static KaizinSkillDbMgr Instance
	{
		get {
			if (_instance == null)
			{
				_instance = new KaizinSkillDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Nothing loads here; skill files are read on the first level lookup of each base.
	/// </summary>
	public void Init()
	{
	}
	
	private void LoadData(int baseSkillId)
	{
		if (IsLoadedData(baseSkillId) == false) {
			LoadDataInternal(baseSkillId);
		}
	}
	
	private bool IsLoadedData(int baseSkillId)
	{
		if (_loadedKaizinSkillDbs.Contains(baseSkillId) == false) {
			return false;
		}
		
		return true;
	}
	
	private void LoadDataInternal(int baseSkillId)
	{
		string json = ResourcesPath.GetDbPath(_dbId);
		// The path is the base db path with the base skill id appended directly.
		var jsonPath = string.Format("{0}{1}", json, baseSkillId);
		
		_loadedKaizinSkillDbs.Add(baseSkillId);
		
		List<KaizinSkillDbRecord> loadingDbList = new List<KaizinSkillDbRecord>();
		
		DbLoader<KaizinSkillDbRecord>.Load(jsonPath, loadingDbList);
		foreach (KaizinSkillDbRecord skillDb in loadingDbList)
		{
			KaizinSkillDb kzSkill = new KaizinSkillDb(skillDb);
			// Skill ids must be unique across all loaded files, since Add throws on a repeat.
			_dbDic.Add(skillDb.id, kzSkill);
			
			// A new group is stored under the record's own id, not its baseSkillId, so grouping
			// works only if the first record of each base in the file has an id equal to
			// baseSkillId; later records then find that key and append.
			if (_skillUpDbDic.ContainsKey(kzSkill._baseSkillId) == false) {
				List<KaizinSkillDb> skillDbList = new List<KaizinSkillDb>();
				skillDbList.Add(kzSkill);
				_skillUpDbDic.Add(kzSkill._id, skillDbList);
			}
			else {
				List<KaizinSkillDb> skillDbList = _skillUpDbDic[kzSkill._baseSkillId];
				skillDbList.Add(kzSkill);
			}
		}
	}
	
	/// <summary>
	/// 怪神ちゃんスキルDBからデータを取得
	/// </summary>
	/// <param name="skillId">スキルid</param>
	/// <returns></returns>
	public KaizinSkillDb GetKaizinSkillDb(int skillId)
	{
		// This overload does no loading, so it finds a skill only after its base's file was read
		// through the other overload; otherwise the indexer throws KeyNotFoundException.
		KaizinSkillDb kzSkill = _dbDic[skillId];
		return kzSkill;
	}
	
	/// <summary>
	/// 怪神ちゃんスキルDBからデータを取得
	/// 困ったことに名前がGetKaizinSkillDbになってるのに中身的にはどちらかというとスキルインスタンス
	/// 1.カードのlvの話なのでやっぱりスキル自体のlv，courceのlvと解釈する話はややこしい
	/// 2.図鑑表示alwaysは最大レベルで取得し、成長途中では成長対応lvでないと不味いのでこのメソッドに頼らなくてはいけない
	/// 怪神ちゃんと怪神スキルの話になるのでなんとかしたい名前のkaizincardとキャラクター，kzcardとキャラクター
	/// </summary>
	/// <param name="baseSkillId">属するスキルのid</param>
	/// <param name="curSkillLv">現在のスキルLv</param>
	/// <returns></returns>
	public KaizinSkillDb GetKaizinSkillDb(int baseSkillId, int curSkillLv)
	{
		LoadData(baseSkillId);
		
		List<KaizinSkillDb> skillDbs = _skillUpDbDic[baseSkillId];
		
		// curSkillLv is a zero-based position in file order: 0 returns the first record of the
		// base, and a level at or past the list's count throws ArgumentOutOfRangeException.
		KaizinSkillDb kaizinSkillDb = skillDbs[curSkillLv];
		return kaizinSkillDb;
	}
	
	/// <summary>
	/// 翻訳依頼終わるまでの即席
	/// 怪神スキルの平文作り
	/// </summary>
	public static string GetSkillDescCap(int baseSkillId, int skillLv)
	{
		// -1 means no skill, so an empty string is returned without loading anything.
		if (baseSkillId == -1) {	//スキル説明がない
			return string.Empty;
		}
		
		string skillDesc = string.Empty;
		
		KaizinSkillDb kaizinSkillDb = KaizinSkillDbMgr.Instance.GetKaizinSkillDb(baseSkillId, skillLv);
		
		foreach (Skill.CondiData cond in kaizinSkillDb._condition) {
			string opTypeText = string.Empty;
			
			// Operator types other than the two listed leave opTypeText empty, and it is passed
			// into the template as is.
			switch ((Skill.OpType)cond.opType) {
			case Skill.OpType.Lower:
				opTypeText = CapDbMgr.GetCap("skill_desc_lower");
				break;
			case Skill.OpType.Equal:
				opTypeText = CapDbMgr.GetCap("skill_desc_upper");
				break;
			default:
				break;
			}

			// Each matched condition appends its text with no separator, and other invoke types
			// add nothing.
			switch ((Skill.InvokeType)cond.invokeType) {
			case Skill.InvokeType.InvokeProb:
				skillDesc += CapDbMgr.GetCap("skill_desc_prob", cond.value);
				break;
			case Skill.InvokeType.AllHp:
				skillDesc += CapDbMgr.GetCap("skill_desc_hp", cond.value, opTypeText);
				break;
			case Skill.InvokeType.EnemyHp:
				skillDesc += CapDbMgr.GetCap("skill_desc_enemy_hp", cond.value, opTypeText);
				break;
			}
		}
		
		// A duration of one turn or less adds no text.
		if (kaizinSkillDb._durationTurn > 1) {
			skillDesc += CapDbMgr.GetCap("skill_desc_turn", kaizinSkillDb._durationTurn);
		}
		
		foreach (Skill.ActData act in kaizinSkillDb._action) {
			string applyTargetText = string.Empty;
			// Targets other than MySelf and Ally give an empty target text.
			switch ((Skill.ApplyTarget)act.target) {
			case Skill.ApplyTarget.MySelf:
				applyTargetText = CapDbMgr.GetCap("skill_desc_myself");
				break;
			case Skill.ApplyTarget.Ally:
				applyTargetText = CapDbMgr.GetCap("skill_desc_ally");
				break;
			default:
				break;
			}

			// Argument order differs per template key and must match that template's placeholders;
			// extraValue is read as a KaizinType or an ActionType depending on the apply type, and
			// unlisted apply types add nothing.
			switch ((Skill.ApplyType)act.applyType) {
			case Skill.ApplyType.IncAtkPercent:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_percent_atk", applyTargetText, act.value);
				break;
			case Skill.ApplyType.IncAtkFixed:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_fixed_atk", applyTargetText, act.value);
				break;
			case Skill.ApplyType.IncAtkFromHpPercent:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_atk_hp_percent", act.value, applyTargetText);
				break;
			case Skill.ApplyType.IncAtkFromDeckCurHpPercent:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_atk_deck_hp_percent", act.value, applyTargetText);
				break;
			case Skill.ApplyType.IncAtkPercentByKzTypeCnt:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_atk_kz_type_cnt", GetKaizinTypeCap((KaizinType)act.extraValue), applyTargetText, act.value);
				break;
			case Skill.ApplyType.IncAtkPercentByBuffAction:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_atk_action_type", GetBuffActionTypeCap((ActionType)act.extraValue), act.value, applyTargetText);
				break;
			case Skill.ApplyType.IncHpFixed:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_fixed_hp", act.value);
				break;
			case Skill.ApplyType.IncHpFromHpPercent:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_hp_hp_percent", act.value);
				break;
			case Skill.ApplyType.IncHpFromAtkPercent:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_hp_atk_percent", act.value);
				break;
			case Skill.ApplyType.IncHpFromDeckHpPercent:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_hp_deck_hp_percent", act.value);
				break;
			case Skill.ApplyType.IncHpPercentByKzTypeCnt:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_hp_kz_type_cnt", GetKaizinTypeCap((KaizinType)act.extraValue), act.value);
				break;
			case Skill.ApplyType.IncHpPercentByBuffAction:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_hp_action_type", GetBuffActionTypeCap((ActionType)act.extraValue), act.value, applyTargetText);
				break;
			case Skill.ApplyType.IncBuffRatioFixed:
				skillDesc += CapDbMgr.GetCap("skill_desc_inc_buff_ratio_fixed", GetBuffActionTypeCap((ActionType)act.extraValue), act.value);
				break;
			default:
				break;
			}
		}
		
		return skillDesc;
	}
	
	private static string GetKaizinTypeCap(KaizinType kzType)
	{
		string kaizinTypeCap = string.Empty;
		// Types without a case, such as None, give an empty string.
		switch (kzType)
		{
		case KaizinType.Super:
			kaizinTypeCap = CapDbMgr.GetCap("kaizinTypeSuper");
			break;
		case KaizinType.Mechanic:
			kaizinTypeCap = CapDbMgr.GetCap("kaizinTypeMech");
			break;
		case KaizinType.Occult:
			kaizinTypeCap = CapDbMgr.GetCap("kaizinTypeOccult");
			break;
		}
		
		return kaizinTypeCap;
	}
	
	private static string GetBuffActionTypeCap(ActionType actionType)
	{
		string actionTypeCap = string.Empty;
		// Action types without a case give an empty string.
		switch (actionType)
		{
		case ActionType.Special:
			actionTypeCap = CapDbMgr.GetCap("skill_attack_type");
			break;
		case ActionType.Search:
			actionTypeCap = CapDbMgr.GetCap("skill_steal_type");
			break;
		case ActionType.Recovery:
			actionTypeCap = CapDbMgr.GetCap("skill_recovery_type");
			break;
		case ActionType.Alliance:
			actionTypeCap = CapDbMgr.GetCap("skill_alliance_type");
			break;
		case ActionType.Counter:
			actionTypeCap = CapDbMgr.GetCap("skill_counter_type");
			break;
		}
		
		return actionTypeCap;
	}
	
	public override void Verify()
	{
		// Only skills loaded so far are in _dbDic, so this checks only the bases looked up before
		// it runs.
		foreach (KaizinSkillDb k in _dbDic.Values)
		{
			if (CapDbMgr.Instance.IsExist(k._nameCapId) == false)
			{
			}
		}
	}
}
