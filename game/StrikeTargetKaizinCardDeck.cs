/*
 * An opponent deck for player-versus-player targets. It applies deck buffs like a user deck. Its
 * defense bonus, added to max guts, and its offense power are both read from the target's costume
 * and parts cards in a PvpBattleScene. Its only action is an individual attack with a fixed
 * multiplier of 1. Coins from search actions go to the battle reward.
 */
using System.Collections.Generic;

public class StrikeTargetKaizinCardDeck : OpponentKaizinCardDeck
{
	public StrikeTargetKaizinCardDeck(BattleScene battleScene) : base(battleScene)
    {
    }
	public override void Init(List<BattleKaizinCardData> battleKaizinCardDataList, ref List<ActionCvData> buffCvDataList, int curGuts = -1, int curKzCardSetIndex = -1, int maxGuts = -1)
	{
	    base.Init(battleKaizinCardDataList, ref buffCvDataList, curGuts, curKzCardSetIndex, maxGuts);
	}

	protected override void InitDeckBuff(ref List<ActionCvData> buffCvDataList)
	{
		List<Action> actionList = null;
		// Buff actions are built first and then handled into buffCvDataList. Action buffs are made
		// last.
		MakeDeckBuffAction(out actionList);
		HandleDeckBuffAction(actionList, ref buffCvDataList);
		MakeActionBuffAction();
	}

	protected override void ApplyDefensePower()
	{
		// Requires a PvpBattleScene for the target detail data.
		PvpBattleScene battleScene = this._battleScene as PvpBattleScene;
		LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(battleScene._pvpTargetDetailData._kaizinType);
		CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(battleScene._pvpTargetDetailData._costumeId, leaderDbData.id);
		int num = costumeDbData.defensePower;
		foreach (Entity.PartsCard current in battleScene._pvpTargetDetailData._partsCardList)
		{
			PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(current.itemId);
			num += partsCardDataDb.defensePower;
		}
		// Example: costume defense 40 plus parts 10 and 5 raises _maxGuts by 55.
		this._maxGuts += num;
	}

	protected override void InitBehavior()
	{
		this._behavior = new NormalKaizinCardDeckBehavior(this);
	}

	public override Action MakeAction()
	{
		// Always uses the individual-action pattern, with 0 as the second argument.
		int tmSlotPatternId = TacticsMachSlotPatternDbMgr.GetTmSlotPatternId(TacticsMachSlotPattern.IndivisualAction);
		return MakeAttackAction(tmSlotPatternId, 0);
	}

	/// <summary>
	/// Ignores the pattern id and always returns an attack parameter with multiplier 1.
	/// </summary>
	protected override ActionParam GetActionParam(int slotPatternDbId)
	{
	    AttackActionParam param = new AttackActionParam();
	    param.damageMul = 1f;
	    return param;
	}

	protected override ActionCvData HandleSearchAction(SearchAction searchAction)
	{
		this._battleScene._battleRewardData.AddRewardCoin(searchAction._coin);
		ActionCvData result = base.HandleSearchAction(searchAction);
		return result;
	}

	/// <summary>
	/// Sums the costume's offense and each parts card's offense. Example: 30 + 8 + 4 = 42, which is
	/// added to every card's attack power.
	/// </summary>
	public override int GetOffensePower()
	{
		PvpBattleScene battleScene = this._battleScene as PvpBattleScene;
		LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(battleScene._pvpTargetDetailData._kaizinType);
		CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(battleScene._pvpTargetDetailData._costumeId, leaderDbData.id);
		int num = costumeDbData.offensePower;
		foreach (Entity.PartsCard current in battleScene._pvpTargetDetailData._partsCardList)
		{
			PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(current.itemId);
			num += partsCardDataDb.offensePower;
		}
		return num;
	}
}
