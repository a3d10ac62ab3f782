/*
 * Tracks one battler's deck: its guts (hit points), the card sets it cycles through turn by turn,
 * and the buff ratios that scale its actions. Init runs in a fixed order: the subclass behavior
 * fills the card lists and base max guts, then defense power and deck buffs are applied, and only
 * then are current guts and the set index set. The Make*Action builders run on the acting deck and
 * read its current card set. HandleAction runs on the receiving deck, lowers its guts through
 * ChangeCurGuts and returns a CvData record. Skill bonuses build up in _calcSkillAtk and
 * _actionBuffSkillRatioDic until ProcessTurn clears them.
 */
using System.Collections.Generic;
using System.Text;
using Skill;
using UnityEngine;
using TacticsSlotPatternType = TacticsMachSlotPattern;

public abstract class BattleKaizinCardDeck
{
	#region public property

	////!< ---------------------- Common Property ----------------------
	public BattleScene _battleScene { get; private set; }
	public ActorType _actorType { get; private set; }

	/// <summary>
	/// Indexes the set list directly, so the list must be non-empty and _curKzCardSetIndex in range
	/// before any Make*Action or MakeSkill call.
	/// </summary>
	public BattleKaizinCardSet _curBattleKaizinCardSet
	{
		get { return _battleKaizinCardSetList[_curKzCardSetIndex]; }
	}
	/// <summary>
	/// While true, ChangeCurGutsByState skips the damage of a sleep action; Init clears it.
	/// </summary>
	public bool _isEvasionState { get; protected set; }
	/// <summary>
	/// Max guts from the equipped cards alone. Card-match buffs scale this value rather than
	/// _maxGuts, so several buffs add up instead of compounding.
	/// </summary>
	public int _sourceMaxGuts { get; protected set; }
	/// <summary>
	/// Ceiling for _curGuts; ChangeCurGuts clamps to it.
	/// </summary>
	public int _maxGuts { get; protected set; }
	public int _curGuts { get; protected set; }
	/// <summary> 組 </summary>
	public List<BattleKaizinCard> _deckKaizinCardList { get; private set; }
	/// <summary> ターン </summary>
	public List<BattleKaizinCardSet> _battleKaizinCardSetList { get; private set; }
	/// <summary>
	/// Position in _battleKaizinCardSetList; ChangeNextKaizinCardSet wraps it back to 0 past the
	/// end.
	/// </summary>
	public int _curKzCardSetIndex { get; protected set; }
	#endregion

	#region protected field
	//!< ---------------------- Common Property ----------------------
	protected BattleKaizinCardDeckBehavior _behavior;
	/// <summary>
	/// Only compared with TacticsMach here, to decide whether a support action brings friends.
	/// </summary>
	protected SlotMachType _slotMachType;

	/// <summary> 種別毎組数 </summary>
	protected Dictionary<KaizinType, int> _kaizinTypeCountDic = new Dictionary<KaizinType, int>();

	/// <summary> 怪人カード増減 </summary>
	protected Dictionary<ActionType, float> _actionBuffRatioDic = new Dictionary<ActionType, float>();
	/// <summary>
	/// Card-set indexes that IsFirstAction has already reported, so each index counts as first
	/// once.
	/// </summary>
	private List<int> _actedKaizinCardSetIndexList = new List<int>();
	#endregion

	#region skill field
	/// <summary>
	/// Attack bonus for the whole deck, passed into every GetCardAttackActionList call; skills of
	/// Ally target add to it, and ProcessTurn sets it back to 0.
	/// </summary>
	protected int _calcSkillAtk;
	/// <summary>
	/// Per-action-type ratios from skills, added on top of _actionBuffRatioDic by
	/// GetActionBuffRatio and zeroed each turn by ProcessTurn.
	/// </summary>
	protected Dictionary<ActionType, float> _actionBuffSkillRatioDic = new Dictionary<ActionType, float>();
	#endregion

	#region constructor
	public BattleKaizinCardDeck(BattleScene battleScene, ActorType actorType)
	{
		_battleScene = battleScene;
		_actorType = actorType;

		_deckKaizinCardList = new List<BattleKaizinCard>();
		_battleKaizinCardSetList = new List<BattleKaizinCardSet>();

		// Starts on the first card set; Init may overwrite this.
		_curKzCardSetIndex = 0;
	}
	#endregion

	#region abstract method
	/// <summary>
	/// Must assign _behavior, because Init calls _behavior.Init right after this.
	/// </summary>
	protected abstract void InitBehavior();
	protected abstract void InitDeckBuff(ref List<ActionCvData> buffCvDataList);
	protected abstract void ApplyDefensePower();
	#endregion

	#region driver common method

	/// <summary>
	/// The value -1 for curGuts, curKzCardSetIndex or maxGuts means "not supplied", so a resumed
	/// battle can pass saved values and a fresh one gets defaults.
	/// </summary>
	public virtual void Init(List<BattleKaizinCardData> battleKaizinCardDataList, ref List<ActionCvData> buffCvDataList,
		int curGuts = -1, int curKzCardSetIndex = -1, int maxGuts = -1)
	{
		InitBehavior();

		int maxGutsEquippedKaizinCards = 0;
		// The behavior fills the deck lists and reports the summed max guts of the equipped cards
		// through the ref argument.
		_behavior.Init(this, battleKaizinCardDataList, ref buffCvDataList, ref maxGutsEquippedKaizinCards);

		// _sourceMaxGuts is updated only in the default branch; a supplied maxGuts leaves it
		// unchanged.
		if (maxGuts != -1)
			_maxGuts = maxGuts;
		else
		{
			_sourceMaxGuts = maxGutsEquippedKaizinCards;
			_maxGuts = _sourceMaxGuts;
		}

		_isEvasionState = false;

		// AuraやCoin直接加算處理後の固定値をHpに影響を与える為、aura処理に合わせて実施
		ApplyDefensePower();

		InitDeckBuff(ref buffCvDataList);

		// Comes after ApplyDefensePower and InitDeckBuff, so a default start uses whatever
		// _maxGuts those steps leave.
		if (curGuts != -1)
			_curGuts = curGuts;
		else
			_curGuts = _maxGuts;    //!< HPは「怪人カード確認時のHP」が使われる為、ここではHPをMaxにしておく。

		if (curKzCardSetIndex != -1)
			_curKzCardSetIndex = curKzCardSetIndex;
		else
			_curKzCardSetIndex = 0;
	}

	public void Uninit()
	{
		Reset();
	}

	public void Reset()
	{

	}

	public abstract int GetOffensePower();



	/// <summary>
	/// Each builder takes its parameters from GetActionParam, which returns null in this class, so
	/// a subclass must override it and return the matching param type. Otherwise the as-cast yields
	/// null and reading damageMul throws.
	/// </summary>
	protected virtual AttackAction MakeAttackAction(int slotPatternDbId, int consumedBe = 0)
	{
		// actionParamの取得
		ActionParam actionParameter = GetActionParam(slotPatternDbId);
		AttackActionParam param = actionParameter as AttackActionParam;

		float damageMul = param.damageMul;

		int offensePower = this.GetOffensePower();
		List<CardAction> cardAttackActionList;

		// Fills cardAttackActionList with per-card attack actions for the current set, scaled by
		// damageMul, deck offense power and the skill attack bonus.
		_curBattleKaizinCardSet.GetCardAttackActionList(damageMul, offensePower, _calcSkillAtk, out cardAttackActionList, slotPatternDbId);

		//怪人カードセットindex
		int toIndex = GetNextCardSetIndex();
		TargetActorType opponentTargetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);

		AttackAction attackAction = new AttackAction(ActionType.Attack, _actorType, opponentTargetActorType, _slotMachType, slotPatternDbId, cardAttackActionList, toIndex, consumedBe, 0);

		return attackAction;
	}

	/// <summary>
	/// The special bonus is added to the base multiplier. Example: base 1.5 plus an effect value of
	/// 0.3 gives 1.8 for the card actions, while the action stores both the base and the bonus.
	/// </summary>
	protected SpecialAction MakeSpecialAction(int slotPatternDbId, int consumedBe = 0)
	{
		// actionParamの取得
		ActionParam actionParameter = GetActionParam(slotPatternDbId);
		SpecialActionParam param = actionParameter as SpecialActionParam;

		float damageMul = param.damageMul;

		//!< #SlotMatchEffect.txt を参照して、特別ダメージの数値を反映させる
		float actionBuffRatio = GetActionBuffRatio(ActionType.Special);
		// The action buff ratio is converted to a level, and the level plus the slot pattern
		// select the effect value from the slot-match effect table; the other builders follow the
		// same steps.
		int tmPatternLevel = SkillActionFunc.ConvertActionRatioToLevel(actionBuffRatio);
		float specialDamageRatio = SlotMatchEffectDbMgr.Instance.GetSlotMatchEffectValueWithTmPatternLevel(slotPatternDbId, tmPatternLevel);
		damageMul += specialDamageRatio;

		int offensePower = this.GetOffensePower();
		List<CardAction> cardAttackActionList;

		_curBattleKaizinCardSet.GetCardAttackActionList(damageMul, offensePower, _calcSkillAtk, out cardAttackActionList, slotPatternDbId);

		//怪人カードセットindex
		int toIndex = GetNextCardSetIndex();
		TargetActorType opponentTargetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);

		SpecialAction specialAction = new SpecialAction(_actorType, opponentTargetActorType, _slotMachType, slotPatternDbId, cardAttackActionList, toIndex, param.damageMul, specialDamageRatio, consumedBe, 0);

		return specialAction;
	}

	/// <summary>
	/// Damage is built as usual, and the stolen coin amount is raised by the effect value for
	/// Search.
	/// </summary>
	protected SearchAction MakeSearchAction(int slotPatternDbId, int consumedBe = 0)
	{
		// actionParamの取得
		ActionParam actionParameter = GetActionParam(slotPatternDbId);
		SearchActionParam param = actionParameter as SearchActionParam;

		float damageMul = param.damageMul;

		int offensePower = this.GetOffensePower();
		List<CardAction> cardAttackActionList;

		_curBattleKaizinCardSet.GetCardAttackActionList(damageMul, offensePower, _calcSkillAtk, out cardAttackActionList, slotPatternDbId);

		int coin = param.coin;
		float actionBuffRatio = GetActionBuffRatio(ActionType.Search);
		int tmPatternLevel = SkillActionFunc.ConvertActionRatioToLevel(actionBuffRatio);
		float searchCoinValuerRatio = SlotMatchEffectDbMgr.Instance.GetSlotMatchEffectValueWithTmPatternLevel(slotPatternDbId, tmPatternLevel);
		// Example: coin 100 and ratio 0.25 gives 100 + floor(25) = 125; the bonus is rounded down.
		coin += (int)System.Math.Floor((double)(coin * searchCoinValuerRatio));

		//怪人カードセットindex
		int toIndex = GetNextCardSetIndex();
		TargetActorType opponentTargetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);

		SearchAction searchAction = new SearchAction(_actorType, opponentTargetActorType, _slotMachType, slotPatternDbId, cardAttackActionList, toIndex, coin, consumedBe);

		return searchAction;
	}

	/// <summary>
	/// Unlike the other builders, the effect value multiplies the base recovery ratio instead of
	/// being added: 0.2 × 1.5 = 0.3 of max guts.
	/// </summary>
	protected SleepAction MakeSleepAction(int slotPatternDbId, int consumedBe = 0)
	{
		// actionParamの取得
		ActionParam actionParameter = GetActionParam(slotPatternDbId);
		SleepActionParam param = actionParameter as SleepActionParam;

		float damageMul = param.damageMul;

		int offensePower = this.GetOffensePower();
		List<CardAction> cardAttackActionList;

		_curBattleKaizinCardSet.GetCardAttackActionList(damageMul, offensePower, _calcSkillAtk, out cardAttackActionList, slotPatternDbId);

		float actionBuffRatio = GetActionBuffRatio(ActionType.Recovery);
		int tmPatternLevel = SkillActionFunc.ConvertActionRatioToLevel(actionBuffRatio);
		float recoveryValuerRatio = SlotMatchEffectDbMgr.Instance.GetSlotMatchEffectValueWithTmPatternLevel(slotPatternDbId, tmPatternLevel);
		float recoveryRatio = param.recoveryRatio * recoveryValuerRatio;

		//怪人カードセットindex
		int toIndex = GetNextCardSetIndex();
		TargetActorType opponentTargetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);

		SleepAction sleepAction = new SleepAction(_actorType, opponentTargetActorType, _slotMachType, slotPatternDbId, cardAttackActionList, toIndex, recoveryRatio, consumedBe);

		return sleepAction;
	}

	/// <summary>
	/// Alliance buffs split the effect value in thirds between this deck's multiplier and the
	/// friends' multiplier. Example: 0.3 adds 0.1 to damageMul and makes friendDamageMul 1.1.
	/// </summary>
	protected SupportAction MakeSupportAction(int slotPatternDbId, int consumedBe = 0)
	{
		// actionParamの取得
		ActionParam actionParameter = GetActionParam(slotPatternDbId);
		SupportActionParam param = actionParameter as SupportActionParam;

		float damageMul = param.damageMul;
		float friendDamageMul = 1;

		float actionBuffRatio = GetActionBuffRatio(ActionType.Alliance);
		int tmPatternLevel = SkillActionFunc.ConvertActionRatioToLevel(actionBuffRatio);
		float allAttackValueRatio = SlotMatchEffectDbMgr.Instance.GetSlotMatchEffectValueWithTmPatternLevel(slotPatternDbId, tmPatternLevel);
		damageMul += allAttackValueRatio / 3f;
		friendDamageMul += allAttackValueRatio / 3f;    // fix.160525 計算式が間違っている為修正対応

		int offensePower = this.GetOffensePower();
		List<CardAction> cardAttackActionList;

		_curBattleKaizinCardSet.GetCardAttackActionList(damageMul, offensePower, _calcSkillAtk, out cardAttackActionList, slotPatternDbId);

		//怪人カードセットindex
		int toIndex = GetNextCardSetIndex();
		TargetActorType opponentTargetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);

		List<FriendAttackAction> friendAttackActionList = new List<FriendAttackAction>();
		// Friends join only for TacticsMach with the TwoNormalAttack or ThreeNormalAttack pattern,
		// giving 1 or 2 friends.
		int friendNum = 0;
		//友達数
		if (_slotMachType == SlotMachType.TacticsMach)
		{
			TacticsMachSlotPattern tmSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern(slotPatternDbId);
			if (tmSlotPattern == TacticsSlotPatternType.TwoNormalAttack)//漢気大王 2個一致
				friendNum = 1;
			else if (tmSlotPattern == TacticsSlotPatternType.ThreeNormalAttack)//漢気大王 3個一致
				friendNum = 2;
		}
		// Capped by the friends actually present, so 2 wanted but 1 received gives 1.
		int realFriendNum = System.Math.Min(friendNum, _battleScene._friendInfoList.Count); //該当する人数と実際に受け取った人数とで比較しmin
		for(int i=0;i<realFriendNum;i++)
		{
			Entity.BattlePlayer friendBattlePlayerInfo = _battleScene._friendInfoList[i];
			List<CardAction> friendCardAttackActionList = new List<CardAction>();

			// Reads exactly three card slots per friend, so kaizinCards must hold at least 3
			// entries; null slots are skipped.
			for(int j=0;j<3;j++)
			{
				Entity.KaizinCard kaizinCard = friendBattlePlayerInfo.kaizinCards[j];
				if(kaizinCard == null)
					continue;

				int attackPower = KaizinCardDbMgr.GetAttackPower(kaizinCard.itemId, kaizinCard.extLv, kaizinCard.cal);
				//会心倍率
				attackPower = (int)System.Math.Floor((double)(attackPower * friendDamageMul));

				// イベント期間火力倍増対応
				if(_battleScene._sceneId == SceneId.RaidBattleScene)
				{
					// カードグループIDの取得
					KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCard.itemId);
					int periodAtkMul = _battleScene._clientLogic._liveEventMgr.GetLimitedPeriodAtkMul(kaizinCardDbData.groupId);

					// Only in the raid scene, the card group's limited-period multiplier scales
					// the attack as an integer.
					attackPower *= periodAtkMul;
				}

				CvEventMgr.ReqFriendAttackActionInBattleMissionEventArgs eventArg = new CvEventMgr.ReqFriendAttackActionInBattleMissionEventArgs(attackPower, slotPatternDbId);
				// The response handler overwrites attackPower with the damage it returns; the
				// value passed to CardAttackAction is whatever attackPower holds after this call.
				CvEventMgr.SendReqFriendAttackActionInBattleMissionEvent(eventArg, (System.EventArgs eventArgs) => {
                    CvEventMgr.ResFriendAttackActionInBattleMissionEventArgs arg = eventArgs as CvEventMgr.ResFriendAttackActionInBattleMissionEventArgs;
                    attackPower = arg._damage;
                }
				);

				// j is the friend's card slot index.
				friendCardAttackActionList.Add(new CardAttackAction(j, attackPower, 0));
			}

			friendAttackActionList.Add(new FriendAttackAction(friendBattlePlayerInfo, _slotMachType, slotPatternDbId, friendCardAttackActionList));

		}
		SupportAction supportAction = new SupportAction(_actorType, opponentTargetActorType, _slotMachType, slotPatternDbId,
				cardAttackActionList, toIndex, friendAttackActionList, consumedBe);



		return supportAction;
	}

	protected EvadeAction MakeEvadeAction(int slotPatternDbId, int consumedBe = 0)
	{
		// actionParamの取得
		ActionParam actionParameter = GetActionParam(slotPatternDbId);
		EvadeActionParam param = actionParameter as EvadeActionParam;

		float damageMul = param.damageMul;

		int offensePower = this.GetOffensePower();
		List<CardAction> cardAttackActionList;

		_curBattleKaizinCardSet.GetCardAttackActionList(damageMul, offensePower, _calcSkillAtk, out cardAttackActionList, slotPatternDbId);

		//怪人カードセットindex
		int toIndex = GetNextCardSetIndex();
		TargetActorType opponentTargetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);

		EvadeAction evadeAction = new EvadeAction(_actorType, opponentTargetActorType, _slotMachType, slotPatternDbId, cardAttackActionList, toIndex, consumedBe);

		return evadeAction;
	}

	/// <summary>
	/// Builds the counter attack from the damage the opponent dealt, scaled by the Counter buff
	/// effect. For TwoProvoke with a per-value of 0.5, defAttackRatio 1.2 and 1000 incoming damage:
	/// floor(500) = 500, then floor(600) = 600. Other patterns pass the incoming damage through
	/// unscaled.
	/// </summary>
	public CounterAttackAction MakeCounterAttackActionNew(int slotPatternDbId, int opponentDamage)
	{
		// actionParamの取得
		ActionParam actionParameter = GetActionParam(slotPatternDbId);
		// Reuses EvadeActionParam, so the override of GetActionParam must return that type for
		// counter patterns.
		EvadeActionParam param = actionParameter as EvadeActionParam;

		float damageMul = param.damageMul;
		float defAttackRatio = 1.0f;
		int offensePower = this.GetOffensePower();
		float actionBuffRatio = GetActionBuffRatio(ActionType.Counter);
		int tmPatternLevel = SkillActionFunc.ConvertActionRatioToLevel(actionBuffRatio);
		float counterValueRatio = SlotMatchEffectDbMgr.Instance.GetSlotMatchEffectValueWithTmPatternLevel(slotPatternDbId, tmPatternLevel);
		defAttackRatio += counterValueRatio;

		//反撃の特攻値
		int sourceAttackValue = opponentDamage;
		TacticsMachSlotPattern tmSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern(slotPatternDbId);
		if(tmSlotPattern == TacticsSlotPatternType.TwoProvoke)
		{
			sourceAttackValue = (int) System.Math.Floor((double) (sourceAttackValue * ClientLogicConst._data.TwoProvokeCounterAttackValuerPer));
			sourceAttackValue = (int) System.Math.Floor((double) (sourceAttackValue * defAttackRatio));
		}
		else if(tmSlotPattern == TacticsSlotPatternType.ThreeProvoke)
		{
			sourceAttackValue = (int) System.Math.Floor((double) (sourceAttackValue * ClientLogicConst._data.ThreeProvokeCounterAttackValuerPer));
			sourceAttackValue = (int) System.Math.Floor((double) (sourceAttackValue * defAttackRatio));
		}
		List<CardAction> cardAttackActionList;

		// Unlike the other builders, this uses GetCardCountAttackActionList, which also receives
		// the counter value.
		_curBattleKaizinCardSet.GetCardCountAttackActionList(damageMul, offensePower, _calcSkillAtk, sourceAttackValue, out cardAttackActionList, slotPatternDbId);

		//怪人カードセットindex
		int toIndex = GetNextCardSetIndex();
		TargetActorType opponentTargetActorType = ClientLogicFunc.GetOpponentTargetActorType(_actorType);
		CounterAttackAction counterAttackAction = new CounterAttackAction(_actorType, opponentTargetActorType, _slotMachType, slotPatternDbId, cardAttackActionList, toIndex);
		return counterAttackAction;
	}

	/// <summary>
	/// Groups the deck's cards by kaizin type. Each type with two or more cards yields a card-match
	/// buff, and a type equal to the player's own also yields a card-type buff. The output is
	/// applied later by HandleDeckBuffAction.
	/// </summary>
	public void MakeDeckBuffAction(out List<Action> deckBuffActionList)
	{

		deckBuffActionList = new List<Action>();
		TargetActorType targetActorType = ClientLogicFunc.GetOurTargetActorType(_actorType);

		KaizinType playerKaizinType = _battleScene._clientLogic._player._kaizinType;
		Dictionary<KaizinType, List<int>> kaizinTypeCardMatchCardListDic = new Dictionary<KaizinType, List<int>>();


		//!< カード一致ボーナス
		for (int i = 0; i < _deckKaizinCardList.Count; i++)
		{
			BattleKaizinCard battleKaizinCard = _deckKaizinCardList[i];

			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(battleKaizinCard._battleKaizinCardData._id);
			// Counts add to _kaizinTypeCountDic on every call of this method, not only once per
			// deck.
			CalcKaizinTypeCount(kaizinCardDbData.kaizinType);

			if (kaizinTypeCardMatchCardListDic.ContainsKey(kaizinCardDbData.kaizinType))
				kaizinTypeCardMatchCardListDic[kaizinCardDbData.kaizinType].Add(i);
			else
			{
				List<int> indexList = new List<int>();
				indexList.Add(i);
				kaizinTypeCardMatchCardListDic.Add(kaizinCardDbData.kaizinType, indexList);
			}
		}

		foreach (KeyValuePair<KaizinType, List<int>> kaizinTypeCardMatchCardListDicPair in kaizinTypeCardMatchCardListDic)
		{
			List<int> matchIndexList = kaizinTypeCardMatchCardListDicPair.Value;

			// A single card of a type gets no bonus; the group size selects the deck buff row.
			if (matchIndexList.Count > 1)
			{
				List<CardAction> cardMatchBuffActionList = new List<CardAction>();
				List<CardAction> cardTypeBuffActionList = new List<CardAction>();

				foreach (int matchIndex in matchIndexList)
				{
					cardMatchBuffActionList.Add(new CardMatchBuffCardAction(matchIndex));
					cardTypeBuffActionList.Add(new CardTypeBuffCardAction(matchIndex));
				}

				KaizinType kaizinType = kaizinTypeCardMatchCardListDicPair.Key;
				float gutsAdjustRatio = 0.0f;
				DeckBuffDbData deckBuffDbData = DeckBuffDbMgr.Instance.GetAvailableDeckBuffDbData(matchIndexList.Count);

				bool isDeckNisakuki = (playerKaizinType == kaizinType);
				KaizinType curBuffKaizinType = ClCvCommonInterface.Instance._clCtrl.GetCurPeriodBuffKaizinType();
				bool isDeckPeriodBuff = (kaizinType == curBuffKaizinType);

				// The period ratio replaces the normal ratio only when the type is the current
				// period type and not the player's own type; the player's type always gets
				// _gutsAdjustRatio.
				if (!isDeckNisakuki && isDeckPeriodBuff)
					gutsAdjustRatio = deckBuffDbData._periodBuffRatio;
				else
					gutsAdjustRatio = deckBuffDbData._gutsAdjustRatio;

				CardMatchBuffAction cardMatchBuffAction = new CardMatchBuffAction(_actorType, targetActorType, cardMatchBuffActionList, kaizinType, gutsAdjustRatio);
				deckBuffActionList.Add(cardMatchBuffAction);

				//!< 怪人
				if (playerKaizinType == kaizinType)	// 任意の怪人タイプなら
				{
					CardTypeBuffAction cardTypeBuffAction = new CardTypeBuffAction(_actorType, targetActorType, cardTypeBuffActionList, kaizinType, deckBuffDbData._gutsAdjustRatio);
					deckBuffActionList.Add(cardTypeBuffAction);
				}
			}
		}
	}

	/// <summary>
	/// Adds one to the stored count for the type, creating the entry at 1.
	/// </summary>
	private void CalcKaizinTypeCount(KaizinType kaizinType)
	{
		if (_kaizinTypeCountDic.ContainsKey(kaizinType))
			_kaizinTypeCountDic[kaizinType] += 1;
		else
			_kaizinTypeCountDic.Add(kaizinType, 1);
	}

	/// <summary>
	/// Sums, per action type, each card's _buffRatio for its table buff type and the supporter's
	/// _additionalBuffRatio. Two cards buffing Special by 0.1 and 0.2 give 0.3.
	/// </summary>
	protected void MakeActionBuffAction()
	{
		for (int i = 0; i < _deckKaizinCardList.Count; i++)
		{
			BattleKaizinCard battleKaizinCard = _deckKaizinCardList[i];

			//!< カードバフ Ver4
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(battleKaizinCard._battleKaizinCardData._id);
			if (kaizinCardDbData.buffActionType != ActionType.InvalidType)
			{
				if (_actionBuffRatioDic.ContainsKey(kaizinCardDbData.buffActionType))
				{
					float actionBuffRatio = _actionBuffRatioDic[kaizinCardDbData.buffActionType];
					actionBuffRatio += battleKaizinCard._buffRatio;
					_actionBuffRatioDic[kaizinCardDbData.buffActionType] = actionBuffRatio;
				}
				else
					_actionBuffRatioDic.Add(kaizinCardDbData.buffActionType, battleKaizinCard._buffRatio);
			}

			// None, Train and Skill supporters add nothing here.
			if (battleKaizinCard._battleKaizinCardData._supporterType != SupporterType.None &&
				battleKaizinCard._battleKaizinCardData._supporterType != SupporterType.Train &&
				battleKaizinCard._battleKaizinCardData._supporterType != SupporterType.Skill)
			{
				float additionalBuffRatio = battleKaizinCard._battleKaizinCardData._additionalBuffRatio;
				ActionType targetActionType = ActionType.InvalidType;

				// A supporter type not listed below leaves targetActionType as InvalidType, and
				// its ratio is stored under that key.
				switch (battleKaizinCard._battleKaizinCardData._supporterType)
				{
					case SupporterType.Destroy: targetActionType = ActionType.Special; break;
					case SupporterType.Recovery: targetActionType = ActionType.Recovery; break;
					case SupporterType.Steal: targetActionType = ActionType.Search; break;
					case SupporterType.Alliance: targetActionType = ActionType.Alliance; break;
					case SupporterType.Counter: targetActionType = ActionType.Counter; break;
				}

				if (_actionBuffRatioDic.ContainsKey(targetActionType))
				{
					float actionBuffRatio = _actionBuffRatioDic[targetActionType];
					actionBuffRatio += additionalBuffRatio;
					_actionBuffRatioDic[targetActionType] = actionBuffRatio;
				}
				else
					_actionBuffRatioDic.Add(targetActionType, additionalBuffRatio);
			}
		}
	}
	#endregion

	#region action handling method
	/// <summary>
	/// Runs on the receiving deck; action types without a case return null.
	/// </summary>
	public virtual ActionCvData HandleAction(Action action)
	{
		ActionCvData actionCvData = null;

		switch (action._actionType)
		{
			case ActionType.Attack:
				AttackAction attackAction = action as AttackAction;
				actionCvData = HandleAttackAction(attackAction);
				break;

			case ActionType.Special:
				SpecialAction specialAction = action as SpecialAction;
				actionCvData = HandleSpecialAction(specialAction);
				break;

			case ActionType.Search:
				SearchAction searchAction = action as SearchAction;
				actionCvData = HandleSearchAction(searchAction);
				break;

			case ActionType.Recovery:
				SleepAction sleepAction = action as SleepAction;
				actionCvData = HandleSleepAction(sleepAction);
				break;

			case ActionType.Support:
				SupportAction supportAction = action as SupportAction;
				actionCvData = HandleSupportAction(supportAction);
				break;

			case ActionType.Evade:
				EvadeAction evadeAction = action as EvadeAction;
				actionCvData = HandleEvadeAction(evadeAction);
				break;

			case ActionType.CounterAttack:
				CounterAttackAction counterAttackAction = action as CounterAttackAction;
				actionCvData = HandleCounterAttackAction(counterAttackAction);
				break;

			case ActionType.AllOutAttack:
				AllOutAttack counterAllOutAction = action as AllOutAttack;
				actionCvData = HandleAllOutAttack(counterAllOutAction);
				break;

			case ActionType.KaizinSkill:
				SkillAction skillAction = action as SkillAction;
				actionCvData = HandleSkill(skillAction);
				break;

			default:
				break;
		}

		return actionCvData;
	}

	protected virtual ActionCvData HandleAttackAction(AttackAction attackAction)
	{
		// Damage is applied in full and clamped at 0 by ChangeCurGuts; the record carries the
		// unclamped damage and the remaining guts.
		int damage = attackAction.GetTotalDamage();
		ChangeCurGuts(-damage);
		AttackActionCvData attackCvData = new AttackActionCvData(attackAction, damage, _curGuts);
		return attackCvData;
	}

	protected virtual ActionCvData HandleSpecialAction(SpecialAction specialAction)
	{
		int damage = specialAction.GetTotalDamage();
		ChangeCurGuts(-damage);
		SpecialActionCvData specialCvData = new SpecialActionCvData(specialAction, damage, _curGuts);
		return specialCvData;
	}

	protected virtual ActionCvData HandleSearchAction(SearchAction searchAction)
	{
		int damage = searchAction.GetTotalDamage();
		ChangeCurGuts(-damage);

		// Reads the current reward coin for the record; the coin is not changed here.
		long targetCoin = _battleScene._battleRewardData._coin;
		SearchActionCvData searchCvData = new SearchActionCvData(searchAction, damage, _curGuts, targetCoin);
		return searchCvData;
	}

	/// <summary>
	/// Returns 0 in this class and is not called here.
	/// </summary>
	protected virtual long AddStealedCoin(long coin) { return 0; }
	
	protected virtual ActionCvData HandleSleepAction(SleepAction sleepAction)
	{
		// The acting deck heals by ratio of its own max guts before this deck takes the sleep
		// damage.
		BattleKaizinCardDeck targetDeckt = _battleScene.GetKaizinCardDeck(sleepAction._sourceActorType);
		targetDeckt.RecoverGutsByRatio(sleepAction._recoveryRatio);

		// Returns the damage dealt, or 0 while _isEvasionState is set.
		int resultDamage = ChangeCurGutsByState(sleepAction);
		SleepActionCvData sleepCvData = new SleepActionCvData(sleepAction, resultDamage, _curGuts, targetDeckt._curGuts);
		return sleepCvData;
	}

	protected virtual ActionCvData HandleSupportAction(SupportAction supportAction)
	{
		List<FriendAttackActionCvData> friendAttackActionCvDataList = new List<FriendAttackActionCvData>();

		// Each friend's damage is applied one at a time before the team's own total, and each
		// record keeps the damage alongside the guts left after it.
		foreach (FriendAttackAction friendAttackAction in supportAction._friendAttackActionList)
		{
			int sourceDamage = friendAttackAction.GetTotalDamage();
			int damage = ChangeCurGuts(-sourceDamage);
			friendAttackActionCvDataList.Add(new FriendAttackActionCvData(friendAttackAction, sourceDamage, damage));
		}

		int totalDamage = supportAction.GetTotalDamage();
		ChangeCurGuts(-totalDamage);

		SupportActionCvData supportCvData = new SupportActionCvData(supportAction, totalDamage, _curGuts, friendAttackActionCvDataList);
		return supportCvData;
	}

	protected ActionCvData HandleEvadeAction(EvadeAction evadeAction)
	{
		int sourceDamage = evadeAction.GetTotalDamage();
		// ChangeCurGuts returns the resulting guts, so this value is the guts left, not the damage
		// taken.
		int damage = ChangeCurGuts(-sourceDamage);
		EvadeActionCvData evadeActionCvData = new EvadeActionCvData(evadeAction, sourceDamage, damage);
		return evadeActionCvData;
	}

	protected ActionCvData HandleCounterAttackAction(CounterAttackAction counterAttackAction)
	{
		int sourceDamage = counterAttackAction.GetTotalDamage();
		int damage = ChangeCurGuts(-sourceDamage);
		CounterAttackActionCvData counterActionCvData = new CounterAttackActionCvData(counterAttackAction, sourceDamage, damage);
		return counterActionCvData;
	}

	protected ActionCvData HandleAllOutAttack(AllOutAttack allOutAttack)
	{
		int damage = allOutAttack.GetTotalDamage();
		ChangeCurGuts(-damage);
		// Reuses the attack record type for an all-out attack.
		AttackActionCvData attackCvData = new AttackActionCvData(allOutAttack, damage, _curGuts);
		return attackCvData;
	}

	#region skill handling

	/// <summary>
	/// Dispatches by apply group; groups other than Atk, Hp and BuffRatio return null.
	/// </summary>
	private ActionCvData HandleSkill(SkillAction skillAction)
	{
		ActionCvData actionCvData = null;

		if (skillAction._applyGroupType == ApplyGroupType.Atk)
		{
			actionCvData = HandleSkillVariationInAtk(skillAction);
		}
		else if (skillAction._applyGroupType == ApplyGroupType.Hp)
		{
			actionCvData = HandleSkillVariationInGuts(skillAction);
		}
		else if (skillAction._applyGroupType == ApplyGroupType.BuffRatio)
		{
			actionCvData = HandleSkillVariationInBuffRatio(skillAction);
		}
		else
		{
			// skip
		}

		return actionCvData;
	}

	/// <summary>
	/// Only reports the value; the attack change itself is applied by ApplySkillBuffBeforeAction.
	/// </summary>
	private ActionCvData HandleSkillVariationInAtk(SkillAction skillAction)
	{
		VariationInAtkActionCvData actionCvData = new VariationInAtkActionCvData(skillAction,
			skillAction._value);

		return actionCvData;
	}

	private ActionCvData HandleSkillVariationInGuts(SkillAction skillAction)
	{
		//スキルの変動値(発動者の怪人スロット数(変動者の怪人スロット数ではない))
		int sourceValue = skillAction._value;

		// Uses the set before the current one, which wraps to the last set at index 0. Value 10
		// with 3 cards there changes guts by +30; a negative value lowers them.
		int beforeCardSetIndex = GetBeforeCardSetIndex();
		int kaizinNum = _battleKaizinCardSetList[beforeCardSetIndex]._battleKaizinCardList.Count;
		sourceValue *= kaizinNum;

		ChangeCurGuts(sourceValue);

		VariationInHpActionCvData actionCvData = new VariationInHpActionCvData(skillAction, sourceValue, _curGuts);

		return actionCvData;
	}

	private ActionCvData HandleSkillVariationInBuffRatio(SkillAction skillAction)
	{
		SkillActionCvData actionCvData = new SkillActionCvData(skillAction);

		return actionCvData;
	}
	#endregion

	/// <summary>
	/// Applies the list built by MakeDeckBuffAction and appends a record per applied buff to
	/// buffCvDataList.
	/// </summary>
	public void HandleDeckBuffAction(List<Action> actionList, ref List<ActionCvData> buffCvDataList)
	{
		foreach (Action action in actionList)
		{
			if (action._actionType == ActionType.CardMatchBuff)
			{
				CardMatchBuffAction cardMatchBuffAction = action as CardMatchBuffAction;
				// Example: source 1000 and ratio 0.1 adds 100; two such buffs give 1200, since
				// both scale the source value.
				_maxGuts += (int)System.Math.Floor((double)(_sourceMaxGuts * cardMatchBuffAction._gutsAdjustRatio));

				CardMatchBuffActionCvData cardMatchBuffCvData = new CardMatchBuffActionCvData(cardMatchBuffAction, _maxGuts);
				buffCvDataList.Add(cardMatchBuffCvData);
			}
			else if (action._actionType == ActionType.CardTypeBuff)
			{
				CardTypeBuffAction cardTypeBuffAction = action as CardTypeBuffAction;

				foreach (CardTypeBuffCardAction cardTypeBuffCardAction in cardTypeBuffAction._cardActionList)
				{
					BattleKaizinCard battleKaizinCard = _deckKaizinCardList[cardTypeBuffCardAction._cardIndex];
					// Changes the card data's attack in place: 400 with ratio 0.2 becomes 480.
					// Applying it again compounds on the new value.
					battleKaizinCard._battleKaizinCardData._attackPower += (int)System.Math.Floor((double)(battleKaizinCard._battleKaizinCardData._attackPower * cardTypeBuffAction._gutsAdjustRatio));
				}

				CardTypeBuffActionCvData cardTypeBuffCvData = new CardTypeBuffActionCvData(cardTypeBuffAction);
				buffCvDataList.Add(cardTypeBuffCvData);
			}
		}
	}
	#endregion

	#region get method
	/// <summary>
	/// Builds a snapshot of every set, every deck card and both guts values.
	/// </summary>
	public BattleKaizinCardDeckData GetBattleKaizinCardDeckData()
	{
		List<BattleKaizinCardSetCvData> battleKaizinCardSetCvDataList = new List<BattleKaizinCardSetCvData>();
		foreach (BattleKaizinCardSet battleKaizinCardSet in _battleKaizinCardSetList)
		{
			List<BattleKaizinCardCvData> battleKaizinCardCvDataList = new List<BattleKaizinCardCvData>();
			foreach (BattleKaizinCard battleKaizinCard in battleKaizinCardSet._battleKaizinCardList)
			{
				BattleKaizinCardCvData battleKaizinCardCvData = battleKaizinCard.GetBattleKaizinCardCvData();
				battleKaizinCardCvDataList.Add(battleKaizinCardCvData);
			}

			BattleKaizinCardSetCvData battleKaizinCardSetCvData = new BattleKaizinCardSetCvData(battleKaizinCardCvDataList);
			battleKaizinCardSetCvDataList.Add(battleKaizinCardSetCvData);
		}

		List<BattleKaizinCardCvData> deckKaizinCardCvDataList = new List<BattleKaizinCardCvData>();
		foreach (BattleKaizinCard battleKaizinCard in _deckKaizinCardList)
		{
			BattleKaizinCardCvData battleKaizinCardCvData = battleKaizinCard.GetBattleKaizinCardCvData();
			deckKaizinCardCvDataList.Add(battleKaizinCardCvData);
		}

		BattleKaizinCardDeckData battleKaizinCardDeckData = new BattleKaizinCardDeckData(battleKaizinCardSetCvDataList, deckKaizinCardCvDataList, _curGuts, _maxGuts);

		return battleKaizinCardDeckData;
	}

	/// <summary>
	/// Returns 0 for types never counted by MakeDeckBuffAction.
	/// </summary>
	public int GetKaizinTypeCount(KaizinType kaizinType)
	{
		int kaizinTypeCount = 0;
		if (_kaizinTypeCountDic.ContainsKey(kaizinType))
			kaizinTypeCount = _kaizinTypeCountDic[kaizinType];

		return kaizinTypeCount;
	}

	/// <summary>
	/// The skill ratio counts only when the card ratio dictionary already holds the type; a type
	/// present only in the skill dictionary returns 0.
	/// </summary>
	public float GetActionBuffRatio(ActionType actionType)
	{
		float buffRatio = 0f;

		if (_actionBuffRatioDic.ContainsKey(actionType))
		{
			buffRatio = _actionBuffRatioDic[actionType];
			if (_actionBuffSkillRatioDic.ContainsKey(actionType))
				buffRatio += _actionBuffSkillRatioDic[actionType];
		}

		return buffRatio;
	}
	#endregion

	#region other
	/// <summary>
	/// Clamps to 0..max and returns the new guts, not the change. Example: 50 of 100 plus 80
	/// returns 100.
	/// </summary>
	public virtual int ChangeCurGuts(int changeAmount)
	{
		_curGuts += changeAmount;
		if (_curGuts > _maxGuts)
			_curGuts = _maxGuts;
		else if (_curGuts < 0)
			_curGuts = 0;

		return _curGuts;
	}

	public bool IsAlive()
	{
		// A deck at 0 guts counts as defeated.
		return (_curGuts > 0);
	}

	public void RecoverGutsByRatio(float ratio)
	{
		// Rounded down: max 1000 with ratio 0.15 heals 150, still capped at max.
		int recoveryAmount = (int)System.Math.Floor((double)(_maxGuts * ratio));
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("RecoverGutsByRatio. maxGuts : {0}, ratio : {1}, recoveryAmount : {2}", _maxGuts, ratio, recoveryAmount);
		ChangeCurGuts(recoveryAmount);
	}

	/// <summary>
	/// Returns 0 in this class.
	/// </summary>
	public virtual int ConsumeAllOutAttackBe() { return 0; }

	/// <summary>
	/// Returns true only on the first query for an index and records it, so later calls for that
	/// index return false.
	/// </summary>
	public bool IsFirstAction(int kaizinCardSetIndex)
	{
		bool isFirstAction = !(_actedKaizinCardSetIndexList.Contains(kaizinCardSetIndex));
		if (isFirstAction)
			_actedKaizinCardSetIndexList.Add(kaizinCardSetIndex);
		return isFirstAction;
	}

	public void ChangeNextKaizinCardSet()
	{
		_curKzCardSetIndex += 1;
		if (_curKzCardSetIndex >= _battleKaizinCardSetList.Count)
			_curKzCardSetIndex = 0;
	}

	private int GetNextCardSetIndex()
	{
		int nextIndex = _curKzCardSetIndex + 1;
		if (nextIndex >= _battleKaizinCardSetList.Count)
			nextIndex = 0;
		return nextIndex;
	}

	private int GetBeforeCardSetIndex()
	{
		// Wraps to the last index from 0; with an empty list the result is -1.
		int beforeIndex = _curKzCardSetIndex - 1;
		if (beforeIndex < 0)
			beforeIndex = _battleKaizinCardSetList.Count - 1;
		return beforeIndex;
	}

	protected virtual ActionParam GetActionParam(int slotPatternDbId)
	{
		return null;
	}

	/// <summary>
	/// Damage is skipped entirely while the evasion flag is set; the return value is the damage
	/// applied.
	/// </summary>
	protected int ChangeCurGutsByState(AttackAction attackAction)
	{
		int gutAmountChanged = 0;
		if (!_isEvasionState)
		{
			int damage = attackAction.GetTotalDamage();
			ChangeCurGuts(-damage);

			gutAmountChanged = damage;
		}

		return gutAmountChanged;
	}
	#endregion

	#region Skill

	/// <summary> 即アクション前根性変動を含む関数（スキルボタンの色はそのタイミングに左右されるため現状やむなし) </summary>
	public Skill.BattleSkill MakeSkill(int enemyGuts, int enemyMaxGuts, int slotPatternId)
	{
		// Asks each card of the current set in order; the first card that reports a skill ends the
		// search, and skillResult is filled through the ref argument.
		Skill.BattleSkill skillResult = null;
		InputSkillParam inputSkillParam = new InputSkillParam(_battleScene.GetBattleType(), _actorType, this._curGuts, this._maxGuts, enemyGuts, enemyMaxGuts, slotPatternId);
		foreach (BattleKaizinCard curKaizinCard in _curBattleKaizinCardSet._battleKaizinCardList)
		{
			bool hasSkill = curKaizinCard.MakeSkill(inputSkillParam, ref skillResult);
			if (hasSkill)
			{
				break;
			}
		}

		return skillResult;
	}

	public List<Skill.BattleSkill> ActivateSkills()
	{
		List<Skill.BattleSkill> activatedSkillList = new List<Skill.BattleSkill>();
		// Each deck card decides from the current set index whether its skills fire; all results
		// are merged into one list.
		foreach (BattleKaizinCard curKaizinCard in _deckKaizinCardList)
		{
			List<Skill.BattleSkill> moveCardSkillList = curKaizinCard.ActivateSkills(_curKzCardSetIndex);
			activatedSkillList.AddRange(moveCardSkillList);
		}

		return activatedSkillList;
	}

	public void ApplySkillBuffBeforeAction(SkillAction skillAction)
	{
		if (skillAction._applyGroupType == ApplyGroupType.Atk)
		{
			int value = skillAction._value;
			// MySelf adds to the one card at the given set and slot; Ally adds to the deck-wide
			// bonus used by every card action.
			if (skillAction._target == ApplyTarget.MySelf)
			{
				BattleKaizinCardSet curKaizinCardSet = _battleKaizinCardSetList[skillAction._kzCardSetIndex];
				BattleKaizinCard curKaizinCard = curKaizinCardSet._battleKaizinCardList[skillAction._battleSlotIndex];
				curKaizinCard._battleKaizinCardData._calcSkillAtk += value;
			}
			else if (skillAction._target == ApplyTarget.Ally)
			{
				_calcSkillAtk += value;
			}
		}
		else if (skillAction._applyGroupType == ApplyGroupType.BuffRatio)
		{
			// The buff type is carried in _extraValue, and the ratio is added to any earlier skill
			// ratio for that type this turn.
			var buffType = (ActionType)skillAction._extraValue;
			float ratio = RbMath.GetRatio(skillAction._value);
			if (_actionBuffSkillRatioDic.ContainsKey(buffType))
			{
				_actionBuffSkillRatioDic[buffType] += ratio;
			}
			else
			{
				_actionBuffSkillRatioDic.Add(buffType, ratio);
			}
		}
	}

	/// <summary>
	/// Clears the per-turn skill bonuses and lets each card advance its own skill state.
	/// </summary>
	public void ProcessTurn()
	{
		_calcSkillAtk = 0;
		int count = 0;
		// Iterates over a copy of the keys, because writing dictionary values while enumerating
		// Keys directly would invalidate the enumerator. Keys remain, with value 0.
		foreach (ActionType buffType in new List<ActionType>(_actionBuffSkillRatioDic.Keys))
		{
			_actionBuffSkillRatioDic[buffType] = 0.0f;
			count++;
			if (count >= _actionBuffSkillRatioDic.Count)
			{
				break;
			}
		}
		foreach(BattleKaizinCard battleKaizinCard in _deckKaizinCardList)
		{
			battleKaizinCard.ProcessSkillTurn();
		}
	}
	#endregion
}
