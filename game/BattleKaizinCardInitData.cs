/*
 * Holds the data needed to place a card in battle: the base type carries only the KaizinCard, and
 * the raid variant adds the card's current guts. InputSkillParam packs the battle type, the actor,
 * the slot pattern and both sides' remaining HP as percentages.
 */
using UnityEngine;

public class BattleKaizinCardInitData
{
	//============================
	// properties
	//============================
	public KaizinCard _kaizinCard { get; private set; }

	//============================
	// constructor
	//============================
	public BattleKaizinCardInitData(KaizinCard kaizinCard)
	{
		_kaizinCard = kaizinCard;
	}
}

public class RaidKaizinCardInitData : BattleKaizinCardInitData
{
	//============================
	// properties
	//============================
	public int _curGuts { get; private set; }

	//============================
	// constructor
	//============================
	public RaidKaizinCardInitData(KaizinCard kaizinCard, int curGuts) : base(kaizinCard)
	{
		// The raid variant keeps the card's current guts next to the card, so a raid can start a
		// card partway down.
		_curGuts = curGuts;
	}
}

public class InputSkillParam
{
	/// <summary>
	/// Both type fields start at InvalidType, but the constructor always overwrites them.
	/// </summary>
	public BattleType _battleType = BattleType.InvalidType;
	public ActorType _actorType = ActorType.InvalidType;

	public int _allyRemainedHpPercent;
	public int _enemyRemainedHpPercent;
	public int _slotPattern;


	public InputSkillParam(BattleType battleType, ActorType actorType, int curGuts, int maxGuts, int enemyGuts, int enemyMaxGuts, int slotPatternId)
	{
		_battleType = battleType;
		_actorType = actorType;
		// Stores percentages rather than raw guts: RbMath.GetPercent turns each side's current and
		// maximum guts into one value, so the four guts arguments themselves are not kept.
		_allyRemainedHpPercent = RbMath.GetPercent(curGuts, maxGuts);
		_enemyRemainedHpPercent = RbMath.GetPercent(enemyGuts, enemyMaxGuts);
		_slotPattern = slotPatternId;
	}
}
