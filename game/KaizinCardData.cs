/*
 * Holds a card's master-table id together with user data from the server, and derives stats from
 * the tables. Server entities come in through the entity constructor or Update, which also
 * rebuilds the three socket slots and the supporter list. The other constructors build bare cards
 * for a given level or accumulated value. Stat getters use the card table for user and
 * strike-target cards and the enemy table for enemies, and return 0 for other kinds.
 * GetKaizinCardDataCv packs the data into a view object that the buff ratio getters read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Entity;

/// <summary>
/// カイジンカードのマスタデータ＆サーバから持って来るユーザ依存データを保持
/// 厳密に言うと、アクセサリによるアタック／ガッツ能力変化はマスターデータでは無く動的に作るから「マスター丸ごとコピー」とは言えない。
/// </summary>
public class KaizinCardData
{
	public ActorType _actorType = ActorType.None;
	public OpponentType _opponentType = OpponentType.InvalidType;
	public long _no = 0;		// nicknameKaizinなどで入手したカード:Entity.KaizinCard.itemNo	/ 敵カード：Entity.BattleOpponentInfo.The.id / 壁紙：order
	public int _id = 0;
	/// <summary>
	/// A value of -1 means unequipped, so this default of 0 reads as equipped until a constructor
	/// sets it.
	/// </summary>
	public int _equipSlotIndex = 0;
	public int _accCal = 0;
	public float _lv = 0;
	public long _acquiredTime = 0;
	public int _extLv = 0;
	public List<PartsSock> _socks = new List<PartsSock>();

	public KaizinCardData(
		ActorType actorType,
		OpponentType opponentType,
		Entity.KaizinCard kaizinCardSvData,
		int equipSlotIndex
	)
	{
		_actorType = actorType;
		_opponentType = opponentType;
		_no = kaizinCardSvData.itemNo;
		_equipSlotIndex = equipSlotIndex;

		// Update sets _id, level, accumulated value, sockets and supporters, so this constructor
		// sets only actor, opponent, number and slot itself.
		Update(kaizinCardSvData);
	}

	public KaizinCardData(ActorType actorType, OpponentType opponentType, long no, int id, int equipSlotIndex, int accCal = 0)
	{
		_actorType = actorType;
		_opponentType = opponentType;
		_no = no;
		_id = id;
		_equipSlotIndex = equipSlotIndex;
		_accCal = accCal;

		// These two constructors leave _socks empty, so there is no accessory bonus and
		// GetKaizinCardDataCv passes an empty socket list.
		_addMaxBcByOpt = 0;
		_skillLv = 0;
		_supporterType = SupporterType.None;
		_supporterNoList = new List<long>();
		_lockType = KaizinCardLockType.None;
	}

	public KaizinCardData(ActorType actorType, OpponentType opponentType, long no, int id, int equipSlotIndex, float lv)
	{
		_actorType = actorType;
		_opponentType = opponentType;
		_no = no;
		_id = id;
		_equipSlotIndex = equipSlotIndex;
		_lv = lv;

		_addMaxBcByOpt = 0;
		_skillLv = 0;
		_supporterType = SupporterType.None;
		_supporterNoList = new List<long>();
		_lockType = KaizinCardLockType.None;
	}

	public KaizinCardData(KaizinCardData kaizinCardData)
	{
		this._actorType = kaizinCardData._actorType;
		this._opponentType = kaizinCardData._opponentType;
		this._no = kaizinCardData._no;
		this._id = kaizinCardData._id;
		this._equipSlotIndex = kaizinCardData._equipSlotIndex;
		this._accCal = kaizinCardData._accCal;
		this._lv = kaizinCardData._lv;
		this._acquiredTime = kaizinCardData._acquiredTime;
		this._extLv = kaizinCardData._extLv;
		this._socks.AddRange(kaizinCardData._socks);
		this._addMaxBcByOpt = kaizinCardData._addMaxBcByOpt;
		this._skillLv = kaizinCardData._skillLv;
		this._supporterType = kaizinCardData._supporterType;
		this._supporterNoList = new List<long>(kaizinCardData._supporterNoList);
		this._lockType = kaizinCardData._lockType;
	}

	public int _skillLv { get; set; }

	public int _addMaxBcByOpt { get; private set; }

	public SupporterType _supporterType { get; private set; }

	public List<long> _supporterNoList { get; private set; }

	public KaizinCardLockType _lockType { get; private set; }

	public void Update(Entity.KaizinCard kaizinCard)
	{
		this._id = kaizinCard.itemId;
		this._acquiredTime = kaizinCard.ctime;
		this._lv = kaizinCard.lv;
		this._accCal = kaizinCard.cal;
		this._extLv = kaizinCard.extLv;
		this._skillLv = kaizinCard.skillLv;

		UpdateSock(kaizinCard.socks);

		this._supporterType = (SupporterType)kaizinCard.supType;
		if ( _supporterNoList != null )
		{
			_supporterNoList.Clear();
		}
		else
		{
			_supporterNoList = new List<long>();
		}

		// Writes one supporter number per extension level; missing entries become 0, and server
		// entries past extLv are dropped. Example: extLv 3 with sups [11, 22] gives [11, 22, 0].
		for ( int i = 0; i < kaizinCard.extLv; i++ )
		{
			long supporterNo = 0;
			if ( kaizinCard.sups != null && i < kaizinCard.sups.Count )
			{
				supporterNo = kaizinCard.sups[i];
			}
			_supporterNoList.Add(supporterNo);
		}

		this._lockType = (KaizinCardLockType)kaizinCard.lockType;
	}

	public void UpdateSock(List<PartsSock> socks)
	{
		_addMaxBcByOpt = 0;
		_socks.Clear();

		// Always leaves exactly three slots, and missing or null input slots become new PartsSock
		// values. Only accessory parts with an id other than -1 and a positive amount add to
		// _addMaxBcByOpt. Example: an accessory with amount 5 followed by a null entry gives the
		// slots [that sock, new, new] and a bonus of 5.
		for ( int i = 0; i < 3; i++ )
		{
			if ( socks != null && i < socks.Count && socks[i] != null )
			{
				var sock = socks[i];
				_socks.Add(sock);
				if ( sock.id != -1 && sock.amt > 0 )
				{
					var partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(sock.id);
					PartsCategory partsCategory = PartsCategoryDbMgr.GetPartsCategory(partsCardDataDb.partsCategory);
					if ( partsCategory == PartsCategory.Accessory )
					{
						this._addMaxBcByOpt += sock.amt;
					}
				}
			}
			else
			{
				_socks.Add(new PartsSock());
			}
		}
	}

	public bool IsEquipped()
	{
		return (_equipSlotIndex != -1);
	}

	public int GetEquipSlotIndex()
	{
		return _equipSlotIndex;
	}

	// カード強化に使用(アクセサリにも強化込みの性能を表示させる予定が有るならば、KaizinCardクラスの方に移譲して下さい)
	public void AddCal(int cal)
	{
		// cal is added after the zero check, and the total is then capped at the max-level value
		// for the current extension level. Example: initCal 10, cal 50 and a cap of 40 give 40.
		var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_id);

		if ( this._accCal == 0 )
		{
			// 何らかの理由により、通常カードでaccCalが0の場合はマスタデータからinit値(=_accCalのデフォルト値)を設定する
			this._accCal += kaizinCardDbData.initCal;
		}

		this._accCal += cal;

		int maxLvAccCal = LevelKaizinDbMgr.GetMaxLvAccCal(_id, _extLv);
		if ( this._accCal > maxLvAccCal )
		{
			this._accCal = maxLvAccCal;
		}
	}

	/// <summary>
	/// Returns the stored value capped at the max-level value and leaves the field itself
	/// unchanged.
	/// </summary>
	public int GetAccCal()
	{
		int accCal = this._accCal;
		int maxLvAccCal = LevelKaizinDbMgr.GetMaxLvAccCal(_id,_extLv);
		if ( accCal > maxLvAccCal )
		{
			accCal = maxLvAccCal;
		}
		return accCal;
	}

	/// <summary>
	/// Uses the stored value when it is positive and the table's initial value otherwise. Unlike
	/// GetAccCal, it applies no cap.
	/// </summary>
	public int GetCalToEnhanceBaseCard()
	{
		int accCal = 0;

		if ( this._accCal > 0 )
		{
			accCal = this._accCal;
		}
		else
		{
			var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_id);
			accCal = kaizinCardDbData.initCal;
		}

		return accCal;
	}

	/// <summary>
	/// For user and strike-target cards the result is initAtk + atkIncAmt × (level − 1). Example:
	/// initAtk 100, atkIncAmt 5 and level 4 give 115, and level 1 or lower gives initAtk. Part
	/// amounts are not added here.
	/// </summary>
	public int GetAttackPower()
	{
		int ret = 0;

		if ( _actorType == ActorType.User || ( _actorType == ActorType.Opponent && _opponentType == OpponentType.StrikeTarget ) )
		{
			var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_id);

			int diff = 0;
			int curLv = LevelKaizinDbMgr.GetCurLv(kaizinCardDbData.levelKaizinDbId, _extLv, _accCal);
			if ( curLv > 1 )
			{
				// レベルがひとつ上がる毎のattack増加量×(現在のレベル - 1)
				diff = kaizinCardDbData.atkIncAmt * (curLv - 1);
			}

			ret = kaizinCardDbData.initAtk + diff;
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
	/// Same actor split as GetAttackPower, and no part bonus is added.
	/// </summary>
	public int GetMaxGuts()
	{
		int ret = 0;

		if ( _actorType == ActorType.User || ( _actorType == ActorType.Opponent && _opponentType == OpponentType.StrikeTarget ) )
		{
			ret = KaizinCardDbMgr.GetMaxGuts(_id, _extLv, _accCal);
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

	public KaizinCardDataCv GetKaizinCardDataCv()
	{
		var kaizinCardDataCv = new KaizinCardDataCv(
			_no,
			_id,
			IsEquipped(),
			_socks,
			_skillLv,
			_accCal,
			_extLv,
			_acquiredTime,
			false,
			_supporterType,
			_supporterNoList,
			_lockType);
		return kaizinCardDataCv;
	}

	/// <summary>
	/// Combines the table's type, special action and attack type with the computed max guts and
	/// attack power.
	/// </summary>
	public CardDataDb GetCardDataDb()
	{
		var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_id);

		int maxGuts = GetMaxGuts();
		int attackPower = GetAttackPower();

		var cardDataDb = new CardDataDb(kaizinCardDbData.kaizinType, maxGuts, attackPower, kaizinCardDbData.specialActionDbId, kaizinCardDbData.attackType);
		return cardDataDb;
	}

	/// <summary>
	/// Boss and enemy opponents get 0. Every other card reads the ratio from a view object built
	/// fresh on each call.
	/// </summary>
	public float GetBuffRatio()
	{
		if ( _actorType == ActorType.Opponent )
		{
			if ( _opponentType == OpponentType.Boss || _opponentType == OpponentType.Enemy )
			{
				return 0.0f;
			}
		}
		var kaizinCardDataCv = GetKaizinCardDataCv();
		float buffRatio = kaizinCardDataCv.GetBuffRatio();
		return buffRatio;
	}

	/// <summary>
	/// Same split as GetBuffRatio, reading the supporter-based additional ratio instead.
	/// </summary>
	public float GetAdditionalBuffRatio()
	{
		if ( _actorType == ActorType.Opponent )
		{
			if ( _opponentType == OpponentType.Boss || _opponentType == OpponentType.Enemy )
			{
				return 0.0f;
			}
		}
		var kaizinCardDataCv = GetKaizinCardDataCv();
		float additionalBuffRatio = kaizinCardDataCv.GetAdditionalBuffRatioBySupporter();
		return additionalBuffRatio;
	}
}
