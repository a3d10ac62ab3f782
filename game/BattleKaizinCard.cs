/*
 * Wraps one card's data for a battle and drives its skill through a BattleSkillMgr. The
 * constructor copies the card data and creates the skill manager; on each turn ProcessSkillTurn
 * refreshes the skill state, ActivateSkills switches skills on or off for the current card set,
 * and MakeSkill builds a skill only when the manager allows it. The opponent and user subclasses
 * add no behavior.
 */
using System.Collections.Generic;
using UnityEngine;
using Skill;

public class BattleKaizinCard {
	protected BattleKaizinCardDeck _kaizinCardDeck;
	protected BattleSkillMgr _battleSkillMgr;

	public DefenseType _defenseType;

	/// <summary>
	/// The card works on its own copy of the data, made with the BattleKaizinCardData copy
	/// constructor; the skill manager is created last, so every other field is already assigned
	/// when it receives this card.
	/// </summary>
	public BattleKaizinCard(BattleKaizinCardDeck kaizinCardDeck, BattleKaizinCardData battleKaizinCardData, int battleSlotIndex, int kzCardSetIndex) {
		_kaizinCardDeck = kaizinCardDeck;
        _battleKaizinCardData = new BattleKaizinCardData(battleKaizinCardData);
        _battleSlotIndex = battleSlotIndex;
        _kzCardSetIndex = kzCardSetIndex;
        _battleSkillMgr = new BattleSkillMgr(this, kaizinCardDeck);
	}

	public BattleKaizinCardData _battleKaizinCardData { get; protected set; }

	// slot Idx
    public int _battleSlotIndex { get; set; }

    // 카드 세트 인덱스 (캐릭터 인덱스)
    public int _kzCardSetIndex { get; private set; }

    /// <summary>
    /// Read through the deck on each access, so the card holds no actor type of its own.
    /// </summary>
    public ActorType _actorType { get { return _kaizinCardDeck._actorType; } }

    public float _buffRatio {
        get { return _battleKaizinCardData._buffRatio;  }
        private set { }
    }

	public BattleKaizinCardCvData GetBattleKaizinCardCvData() {
        var battleKaizinCardCvData = new BattleKaizinCardCvData(_kzCardSetIndex, _battleSlotIndex, _battleKaizinCardData);
		return battleKaizinCardCvData;
	}





	/// <summary>
	/// Looks up the card's database entry by id and asks the skill manager whether that skill can
	/// fire at the card's skill level. Only on true is _usedSkill set and output replaced; on false
	/// output keeps whatever the caller passed in.
	/// </summary>
	public bool MakeSkill(InputSkillParam param, ref BattleSkill output) {
		BattleKaizinCardData cardData = _battleKaizinCardData;

		KaizinCardDbData kaizinCard = KaizinCardDbMgr.Instance.GetKaizinCardDbData(cardData._id);

		bool exec = _battleSkillMgr.CanActive(kaizinCard.skillDbId, cardData._skillLv, param);
		if (exec) {
			_battleSkillMgr._usedSkill = true;
			output = _battleSkillMgr.MakeSkill(kaizinCard.skillDbId, cardData._skillLv, param._actorType);
		}
		return exec;
	}
    public List<BattleSkill> ActivateSkills(int curKzCardSetIndex) {
        // 카드 스킬 처리( 스킬 온/오프)
        var activatedSkillList = _battleSkillMgr.ActivateSkills(curKzCardSetIndex);

        return activatedSkillList;
    }

	// 스킬 데이터 리프레쉬.
	public void ProcessSkillTurn() {
        _battleKaizinCardData._calcSkillAtk = 0;     // 계산용 스킬공격력 초기화

		BattleKaizinCardData cardData = _battleKaizinCardData;
		KaizinCardDbData kaizinCard = KaizinCardDbMgr.Instance.GetKaizinCardDbData(cardData._id);

		// Runs after _calcSkillAtk is reset above, so this turn's skill processing starts from a
		// calculated skill attack of zero.
		_battleSkillMgr.ProcessTurn(kaizinCard.skillDbId, cardData._skillLv);
	}

	public int GetAtkPower() {
		int atkPower = _battleKaizinCardData._attackPower;
		return atkPower;
	}

    public int GetSkillPower() {
        // Computed through GetSkillAtk, whereas GetAtkPower returns _attackPower directly.
        int skillPower = _battleKaizinCardData.GetSkillAtk();
        return skillPower;
    }
}

public abstract class OpponentKaizinCard : BattleKaizinCard {

	public OpponentKaizinCard(BattleKaizinCardDeck kaizinCardDeck, BattleKaizinCardData battleKaizinCard, int battleSlotIndex, int kzCardSetIndex)
			: base( kaizinCardDeck, battleKaizinCard, battleSlotIndex, kzCardSetIndex ) {
	}	
}

public class StrikeTargetKaizinCard : OpponentKaizinCard {
    public StrikeTargetKaizinCard(BattleKaizinCardDeck kaizinCardDeck, BattleKaizinCardData battleKaizinCard, int battleSlotIndex, int kzCardSetIndex)
			: base( kaizinCardDeck, battleKaizinCard, battleSlotIndex, kzCardSetIndex ) { }
}
/// <summary>
/// Declared before its abstract base UserKaizinCard, which C# allows.
/// </summary>
public class BattlerKaizinCard : UserKaizinCard {
	public BattlerKaizinCard(BattleKaizinCardDeck kaizinCardDeck, BattleKaizinCardData battleKaizinCard, int battleSlotIndex, int kzCardSetIndex)
			: base( kaizinCardDeck, battleKaizinCard, battleSlotIndex, kzCardSetIndex ) { }	
}

public abstract class UserKaizinCard : BattleKaizinCard {

	public UserKaizinCard(BattleKaizinCardDeck kaizinCardDeck, BattleKaizinCardData battleKaizinCard, int battleSlotIndex, int kzCardSetIndex)
			: base( kaizinCardDeck, battleKaizinCard, battleSlotIndex, kzCardSetIndex ) { }
}
