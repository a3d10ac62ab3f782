/*
 * Holds game tuning values as public fields: damage and probability multipliers, recovery, coin
 * and reward amounts, count limits and per-mode lists. The class has no logic and no defaults
 * beyond the language's zero and null, so whatever fills it decides every value.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientLogicConstData
{
	public float InitValueForKaizinTypeMul;
	public float VarForKaizinTypeMul;
	public float NormalAttackMul;
	public float SpecialAttackMul;
	public float SearchAttackMul;
	public float CriticalAttackMul;
	public float SearchProb;
	public float StealProb;

	public int FullRecoveryGuts;
	public float SleepRecoverGutsMul;

	public int DropMoneyBySteal;

	public int EmpirePointForGacha;

	public long StrikeBattleRewardCoin;

	public int MaxSignAccSpinCount;

	public float MinimumCoinRatio;
	public float MaximumModeProb;
	public int MissionResurrecModeCoinHighMul;
	public int MissionResurrecModeCoinLowMul;

	public int MaxMaterialCount;
	public int MaxSellCardCount;

	public int RarityToWarning;

	/// <summary>
	/// The list fields are null until assigned; nothing here allocates them or checks their lengths
	/// against each other.
	/// </summary>
	public List<long> CmSlotPatternIdListForConquestEvent;
	public float ConquestEvenProb;
	public List<long> ConquestEvenRatioList;

	public int DnaPlayerCountToFind;
	public int DnaCodeCountByMissionEvent;

	public float MaximumModeProbability;
	public List<int> CmMaxCeilingCountList;
	public List<float> MaximumModeBonusPatternProbList;
	public List<float> StartTotalRankingList;
	public List<float> StartGroupRankingList;

	public float AllOutAttackValuePerTurn;
	public float TwoProvokeCounterAttackValuerPer;
	public float ThreeProvokeCounterAttackValuerPer;
	public int BoxGachaUniqueBoxCount;
}
