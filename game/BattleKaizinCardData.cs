/*
 * Holds one card's battle-time stats, built from a KaizinCardData or copied from another battle
 * card. The main constructor stores its inputs, sums weapon and armor part amounts from the
 * sockets, then derives max guts and attack power from the card or enemy tables, with attack power
 * multiplied by atkMul. During battle ChangeMaxGuts and ChangeAttackPower shift these values with
 * a floor of zero, and ResetMaxGuts recomputes guts from the tables.
 */
using System;
using System.Collections.Generic;
using static Entity;

[Serializable]
public class BattleKaizinCardData
{
	public ActorType _actorType;
	public OpponentType _opponentType;
	public long _no;		// nicknameKaizinなどで入手したカード:Entity.KaizinCard.itemNo	/ 敵カード：Entity.BattleOpponentInfo.The.id / 壁紙：order
	public int _id;
	public int _accCal;
	public int _extLv;
	public float _lv;
	public int _equipPartsAtk;
	public int _equipPartsGuts;
	public int _calcSkillAtk;

	public BattleKaizinCardData()
	{
	}

	/// <summary>
	/// InitPartsCardSocket must run before GetMaxGuts and GetAttackPower, because both add the part
	/// totals for user and strike-target cards. Example: table attack 100, weapon parts 20 and
	/// atkMul 2 give _attackPower 240.
	/// </summary>
	public BattleKaizinCardData(
		ActorType actorType,
		OpponentType opponentType,
		long no,
		int id,
		int accCal,
		int extLv,
		float lv,
		List<PartsSock> socks,
		int skillLv,
		float buffRatio,
		SupporterType supporterType,
		float additionalBuffRatio,
		int atkMul = 1
	)
	{
		this._actorType = actorType;
		this._opponentType = opponentType;
		this._no = no;
		this._id = id;
		this._accCal = accCal;
		this._extLv = extLv;
		this._lv = lv;

		this._skillLv = skillLv;
		this._buffRatio = buffRatio;
		this._supporterType = supporterType;
		this._additionalBuffRatio = additionalBuffRatio;
		this._atkMul = atkMul;

		InitPartsCardSocket(socks);

		this._maxGuts = GetMaxGuts();
		this._attackPower = GetAttackPower() * atkMul;
	}

	public BattleKaizinCardData(KaizinCardData kaizinCardData, int atkMul = 1)
		: this(
		kaizinCardData._actorType,
		kaizinCardData._opponentType,
		kaizinCardData._no,
		kaizinCardData._id,
		kaizinCardData._accCal,
		kaizinCardData._extLv,
		kaizinCardData._lv,
		kaizinCardData._socks,
		kaizinCardData._skillLv,
		kaizinCardData.GetBuffRatio(),
		kaizinCardData._supporterType,
		kaizinCardData.GetAdditionalBuffRatio(),
		atkMul
	)
	{
	}

	/// <summary>
	/// Null sockets mean no part lookups, so the chained constructor derives stats with zero part
	/// bonuses and atkMul 1. The body then overwrites them with the source's current values, so
	/// changes made in battle through ChangeMaxGuts or ChangeAttackPower carry over to the copy.
	/// </summary>
	public BattleKaizinCardData(BattleKaizinCardData battleKaizinCardData)
		: this(
		battleKaizinCardData._actorType,
		battleKaizinCardData._opponentType,
		battleKaizinCardData._no,
		battleKaizinCardData._id,
		battleKaizinCardData._accCal,
		battleKaizinCardData._extLv,
		battleKaizinCardData._lv,

		null,
		battleKaizinCardData._skillLv,
		battleKaizinCardData._buffRatio,
		battleKaizinCardData._supporterType,
		battleKaizinCardData._additionalBuffRatio
	)
	{
		this._maxGuts = battleKaizinCardData._maxGuts;
		this._attackPower = battleKaizinCardData._attackPower;
		this._atkMul = battleKaizinCardData._atkMul;
		this._equipPartsAtk = battleKaizinCardData._equipPartsAtk;
		this._equipPartsGuts = battleKaizinCardData._equipPartsGuts;
	}

	public int _maxGuts { get; private set; }

	/// <summary>
	/// Unlike the other derived values, attack power has a public setter, so callers can replace it
	/// outright without the zero floor that ChangeAttackPower applies.
	/// </summary>
	public int _attackPower { get; set; }

	public int _skillLv { get; private set; }

	public float _buffRatio { get; private set; }

	public SupporterType _supporterType { get; private set; }

	public float _additionalBuffRatio { get; private set; }

	public int _atkMul { get; private set; }

	/// <summary>
	/// Adds each socket's amount to the attack total for weapon parts or to the guts total for
	/// armor parts. Null entries and sockets with id -1 are skipped, and other categories are
	/// ignored. The totals grow with +=, and the constructor is the only caller, so they start from
	/// zero.
	/// </summary>
	private void InitPartsCardSocket(List<PartsSock> socks)
	{
		if ( socks == null )
		{
			return;
		}

		foreach ( var sock in socks )
		{
			if ( sock == null )
			{
				continue;
			}

			if ( sock.id == -1 )
			{
				continue;
			}

			var partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(sock.id);

			var partsCategory = PartsCategoryDbMgr.GetPartsCategory(partsCardDataDb.partsCategory);
			if ( partsCategory == PartsCategory.Weapon )
			{
				this._equipPartsAtk += sock.amt;
			}
			else if ( partsCategory == PartsCategory.Armor )
			{
				this._equipPartsGuts += sock.amt;
			}
		}
	}

	/// <summary>
	/// User cards and strike-target opponents read the card table by id, extension level and
	/// accumulated value, plus the armor part total. Enemies read the enemy table by id and level.
	/// Any other actor and opponent combination returns 0.
	/// </summary>
	public int GetMaxGuts()
	{
		int ret = 0;

		if ( _actorType == ActorType.User || ( _actorType == ActorType.Opponent && _opponentType == OpponentType.StrikeTarget ) )
		{
			ret = KaizinCardDbMgr.GetMaxGuts(_id, _extLv, _accCal) + _equipPartsGuts;
		}
		else if ( _actorType == ActorType.Opponent && _opponentType == OpponentType.Enemy )
		{
			ret = EnemyDbMgr.GetMaxGuts(_id, _lv);
		}
		else
		{
			// 壁紙？
		}

		return ret;
	}

	public void ResetMaxGuts()
	{
		_maxGuts = GetMaxGuts();
	}

	/// <summary>
	/// Same actor split as GetMaxGuts, with the weapon part total added. The result is unscaled;
	/// only the constructor applies atkMul.
	/// </summary>
	public int GetAttackPower()
	{
		int ret = 0;

		if ( _actorType == ActorType.User || ( _actorType == ActorType.Opponent && _opponentType == OpponentType.StrikeTarget ) )
		{
			ret = KaizinCardDbMgr.GetAttackPower(_id, _extLv, _accCal) + _equipPartsAtk;
		}
		else if ( _actorType == ActorType.Opponent && _opponentType == OpponentType.Enemy )
		{
			ret = EnemyDbMgr.GetAttackPower(_id, _lv);
		}
		else
		{
			// 壁紙？
		}

		return ret;
	}

	/// <summary>
	/// Floors at zero with no upper cap: max guts 30 with a change of -50 leaves 0.
	/// </summary>
	public void ChangeMaxGuts(int changeAmount)
	{
		_maxGuts += changeAmount;
		if ( _maxGuts < 0 )
		{
			_maxGuts = 0;
		}
	}

	public void ChangeAttackPower(int changeAmount)
	{
		_attackPower += changeAmount;
		if ( _attackPower < 0 )
		{
			_attackPower = 0;
		}
	}

	/// <summary>
	/// 発動した時の技の攻撃力を取得
	/// </summary>
	public int GetSkillAtk()
	{
		// Scales the stored skill attack by the same multiplier as attack power, e.g. 50 × 2 =
		// 100.
		return _calcSkillAtk * _atkMul;
	}
}
