/*
 * Carries the strike page input: the DNA set, the code id to mark, the target list, the battle
 * result and the result data, all fixed after construction. The constructor copies incoming
 * targets into a new list, so the list is never null and the caller's list is not shared; the
 * strike page later clears and refills this copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrikeUiData : IUiData 
{
	public DnaSetCvData _dnaSetCvData {
		get;
		private set;
	}
	public int _dnaCodeDbId {
		get;
		private set;
	}
	public List<StrikeTargetDataCv> _strikeTargetDataCvList {
		get;
		private set;
	}
	public BattleResultType _battleResultType {
		get;
		private set;
	}
	public DnaPvpBattleResultDataCv _dnaPvpBattleResultDataCv {
		get;
		private set;
	}

	/// <summary>
	/// The defaults describe a plain entry: -1 marks no code, and InvalidResultType skips the
	/// victory popup.
	/// </summary>
	public StrikeUiData(DnaSetCvData dnaSetCvData, int dnaCodeDbId = -1, List<StrikeTargetDataCv> strikeTargetDataCvList = null, BattleResultType battleResultType = BattleResultType.InvalidResultType, DnaPvpBattleResultDataCv dnaPvpBattleResultDataCv = null) 
	{
		_dnaSetCvData = dnaSetCvData;
		_dnaCodeDbId = dnaCodeDbId;

		_strikeTargetDataCvList = new List<StrikeTargetDataCv>();
		if(strikeTargetDataCvList != null) {
			_strikeTargetDataCvList.AddRange(strikeTargetDataCvList);
		}

		_battleResultType = battleResultType;
		_dnaPvpBattleResultDataCv = dnaPvpBattleResultDataCv;
	}
}
