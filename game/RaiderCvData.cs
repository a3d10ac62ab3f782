/*
 * Wraps one player's raid record. Every property except _raidKaizinMaxGuts reads through to the
 * stored Entity.RaidPlayerRecord on each access, so the record must be non-null.
 */
using System.Collections.Generic;

public class RaiderCvData
{
	private Entity.RaidPlayerRecord _raidPlayerRecord;

	public long _playerId
	{
		get
		{
			return _raidPlayerRecord.playerId;
		}
	}

	public string _playerName
	{
		get
		{
			return _raidPlayerRecord.playerName;
		}
	}
	
	public int _leaderDbId
	{
		get
		{
			return _raidPlayerRecord.leaderId;
		}
	}

	public int _costumeDbId
	{
		get
		{
			return _raidPlayerRecord.costumeId;
		}
	}

	public int _agitDbId
	{
		get
		{
			return _raidPlayerRecord.agitId;
		}
	}
	
	public long _lv
	{
		get
		{
			return _raidPlayerRecord.lv;
		}
	}
	
	public int _accDamage
	{
		get
		{
			return _raidPlayerRecord.dmg;
		}
	}

	public int _attackCount
	{
		get
		{
			return _raidPlayerRecord.battleCnt;
		}
	}

	/// <summary>
	/// This is the only value not taken from the record; it is passed in at construction.
	/// </summary>
	public int _raidKaizinMaxGuts { get; private set; }

	public List<int> _rewardGoals
	{
		get
		{
			// Returns the record's list itself, not a copy, so changes made through it alter the
			// record.
			return _raidPlayerRecord.rewardGoals;
		}
	}

	public string _countryCode
	{
		get
		{
			return _raidPlayerRecord.countryCode;
		}
	}

	public RaiderCvData(Entity.RaidPlayerRecord record, int raidKaizinMaxGuts)
	{
		_raidPlayerRecord = record;
		_raidKaizinMaxGuts = raidKaizinMaxGuts;
	}
}
