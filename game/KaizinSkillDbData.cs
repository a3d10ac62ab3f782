using System.Collections.Generic;

/// <summary>
/// 怪神ちゃんスキルDB
/// </summary>
public class KaizinSkillDbRecord
{
	/// <summary>
	/// スキルid
	/// </summary>
	public int id;
	/// <summary>
	/// スキル名CapId
	/// </summary>
	public string nameCapId;
	/// <summary>
	/// スキル最大Lv
	/// </summary>
	public int maxLv;
	/// <summary>
	/// 属するスキルのid(スキル１のid)
	/// </summary>
	public int baseSkillId;
	/// <summary>
	/// 次のLvスキルのid
	/// </summary>
	public int nextLvSkillId;
	/// <summary>
	/// アイコン画像
	/// </summary>
	public string iconSpName;
	/// <summary>
	/// アイコンの表示タイプ
	/// </summary>
	public int iconDispType;
	/// <summary>
	/// スキル効果タイプ
	/// </summary>
	public int buffType;	// Skill.BuffType
	/// <summary>
	/// 再発動間隔（ターン）
	/// </summary>
	public int reActiveTurn;
	/// <summary>
	/// 使用できるバトルタイプのIDリスト
	/// </summary>
	public int[] battleTypes;
	/// <summary>
	/// スキル発動条件
	/// </summary>
	public Skill.CondiData[] condition;
	/// <summary>
	/// スキル継続LvLv（ターン）
	/// </summary>
	public int durationTurn;
	/// <summary>
	/// スキル効果
	/// </summary>
	public Skill.ActData[] action;
	/// <summary>
	/// スキル効果数字色
	/// </summary>
	public ColorRecord effectNumColor;
	/// <summary>
	/// 必要な絵柄id
	/// </summary>
	public int reqNormId;
	/// <summary>
	/// 必要な絵柄数
	/// </summary>
	public int reqNormCnt;
}

/// <summary>
/// Runtime form of a skill record; the arrays are copied into lists.
/// </summary>
public class KaizinSkillDb
{
	public int _id;
	public string _nameCapId;
	/// <summary>
	/// Never set by the constructor.
	/// </summary>
	public string _descCapId;
	public int _maxLv;
	public int _baseSkillId;
	public int _nextLvSkillId;
	public string _iconSpName;
	public Skill.IconDispType _iconDispType;
	public Skill.BuffType _buffType;
	public int _reActiveTurn;
	public List<int> _battleTypeList;
	public List<Skill.CondiData> _condition;
	public int _durationTurn;
	public List<Skill.ActData> _action;
	public ColorData _effectNumColor;
	public int _reqNormId;
	public int _reqNormCnt;
	
	public KaizinSkillDb(KaizinSkillDbRecord dbRecord)
	{
		_id					= dbRecord.id;
		_nameCapId			= dbRecord.nameCapId;
		_maxLv				= dbRecord.maxLv;
		_baseSkillId		= dbRecord.baseSkillId;
		_nextLvSkillId		= dbRecord.nextLvSkillId;
		_iconSpName			= dbRecord.iconSpName;
		_iconDispType		= (Skill.IconDispType)dbRecord.iconDispType;
		_buffType			= (Skill.BuffType)dbRecord.buffType;
		_reActiveTurn		= dbRecord.reActiveTurn;
		
		_battleTypeList	= new List<int>();
		// AddRange throws if the record lacks battleTypes, condition or action, so each field must
		// be present in the JSON, even if empty.
		_battleTypeList.AddRange(dbRecord.battleTypes);
		
		_condition		= new List<Skill.CondiData>();
		_condition.AddRange(dbRecord.condition);
		
		_durationTurn	= dbRecord.durationTurn;
		
		_action			= new List<Skill.ActData>();
		_action.AddRange(dbRecord.action);
		
		_effectNumColor	= new ColorData(dbRecord.effectNumColor);
		_reqNormId      = dbRecord.reqNormId;
		_reqNormCnt     = dbRecord.reqNormCnt;
	}
	
	/// <summary>
	/// 指定したバトルタイプのバトルで発動するスキルかどうか
	/// </summary>
	/// <param name="battleType"></param>
	/// <returns>存在している場合はtrueを返す、存在しない場合はfalse</returns>
	public bool IsExistBattleType(BattleType battleType)
	{
		int index = _battleTypeList.FindIndex((int temp) => {
			return (int)battleType == temp;
		} );
		
		if (index != -1) {
			return true;
		}
		
		return false;
	}
}
