/*
 * Runs the client side of PvP battles in two modes: a DNA strike battle against a target the
 * player picked, and a ranking battle against an opponent the server supplies. Entering either
 * mode checks battle energy, equips the active deck, posts a begin request, builds PvpBattleData
 * and both card decks from the reply, and waits for HandleEnterBattle before sending the UI its
 * response event. When the battle ends, HandleReqBattleResultEvent turns the outcome into a win
 * type and picks an end handler from the stored PvpBattleType. That handler posts the recorded
 * action log and reward coins, then passes a PvpBattleResultData to the caller's callback.
 * _battleData is set by the enter handlers and read by the result path and the
 * _pvpTargetDetailData property, so an enter must complete before a result is requested.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

//------------------------------------
// PvpBattleScene
//------------------------------------

public class PvpBattleScene : BattleScene
{
	//============================
	// 初期化
	//============================

	public PvpBattleScene(ClientLogic clientLogic) :
		base(clientLogic, SceneId.PvpBattleScene)
	{
		// The reward data is created once for the scene. The loss branch clears it, the end
		// handlers read its coin count, and they add collection event points to it.
		_battleRewardData = new BattleRewardData();
	}

	/// <summary>
	/// Casts _battleData to PvpBattleData to reach the opponent details, so it only has something
	/// to return after an enter handler has stored battle data.
	/// </summary>
	public PvpTargetDetailData _pvpTargetDetailData
	{
		get
		{
			PvpBattleData pvpBattleData = _battleData as PvpBattleData;
			return pvpBattleData._pvpTargetDetailData;
		}
	}

	public override void Init()
	{
		base.Init();
	}

	public override void InitHandler()
	{
		base.InitHandler();

		// Each handler is stored by plain assignment, so it replaces whatever handler that
		// ClCvEventMgr slot held before.
		ClCvEventMgr.HandleReqEnterStrikeBattleEvent= new EventHandlerWithArgs(HandleReqEnterStrikeBattleEvent);
		ClCvEventMgr.HandleReqExitStrikeBattleEvent= new EventHandlerWithArgs(HandleReqExitStrikeBattleEvent);

		ClCvEventMgr.HandleReqEnterRankingPvpBattleEvent= new EventHandlerWithArgs(HandleReqEnterRankingPvpBattleEvent);
		ClCvEventMgr.HandleReqExitRankingPvpBattleEvent= new EventHandlerWithArgs(HandleReqExitRankingPvpBattleEvent);
	}

	//============================
	// Battle
	//============================

	void FillDnaDataToEndStrikeBattleParam(PvpBattleData pvpBattleData, Entity.EndStrikeBattleParam strikeBattleEndParam)
	{
		// Looks up the same DNA set and DNA code ids that were stored in the battle data at enter
		// time, so the end request names the same card id and piece number as the begin request
		// did.
		DnaSetDbData dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData(pvpBattleData._dnaSetDbId);
		DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(pvpBattleData._dnaCodeDbId);

		strikeBattleEndParam.oppyPlayerId = pvpBattleData._pvpTargetDetailData._playerId;
		strikeBattleEndParam.cardId = dnaSetDbData.itemDbId;
		strikeBattleEndParam.pieceNo = dnaCodeDbData.pieceNo;
	}

	/// <summary>
	/// Wraps each currently equipped card in a BattleKaizinCardData. The enter handlers call this
	/// after equipping the active deck, so the list reflects that deck.
	/// </summary>
	public List<BattleKaizinCardData> GetMyPlayerBattleKaizinCardDataList()
	{
		List<BattleKaizinCardData> battleKaizinCardDataList = new List<BattleKaizinCardData>();

		List<KaizinCardData> kaizinCardDataList = new List<KaizinCardData>();
		_clientLogic._kaizinCardMgr.GetEquipKaizinCardList(kaizinCardDataList);

		foreach (KaizinCardData kaizinCardData in kaizinCardDataList)
		{
			BattleKaizinCardData battleKaizinCardData = new BattleKaizinCardData(kaizinCardData, 1);
			battleKaizinCardDataList.Add(battleKaizinCardData);
		}

		return battleKaizinCardDataList;
	}

	/// <summary>
	/// Manual selection is turned off, so the pattern is always drawn at random from the
	/// probabilities keyed by _slotPatternProbId.
	/// </summary>
	protected override int GetRandomSlotPatternId()
	{
		bool manualSelect = false;
		return TacticsMachSlotPatternDbMgr.Instance.GetRandomSlotPatternId(_slotPatternProbId, manualSelect);
	}

	//============================
	// Battle
	//============================

	// player側：バトル画面移行前のパラメータ設定
	void HandleReqEnterStrikeBattleEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ReqEnterStrikeBattleEventArgs args = eventArgs as ClCvEventMgr.ReqEnterStrikeBattleEventArgs;

		// バトルエネルギー枯渇時はチェック
		if (_clientLogic._player._curBattleEnergy <= 0)
		{
			// エラー：バトル中断（確認ダイアログ、API呼び出しなどは行わない）
			ClCvEventMgr.SendResEnterStrikeBattleEvent(new ClCvEventMgr.ResEnterStrikeBattleEventArgs(ClientErrorCode.NotEnoughBattleEnergy));
			return;
		}

		// DNA情報とデッキ情報

		DnaSetDbData dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData(args._dnaSetDbId);
		DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(args._dnaCodeDbId);

		// カードデッキの更新
		Entity.CardDeckPool cardDeckPool = ClientCommonFunc.GetCurrentDeckPool();
		// The deck pool is installed and the active deck equipped before the request is posted,
		// because GetMyPlayerBattleKaizinCardDataList in the reply callback reads the equipped
		// list.
		ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.SetNewCardDeckPool(cardDeckPool);

		// 日々のカードを装備
		ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.EquipKaizinCardList(cardDeckPool.decks[cardDeckPool.activeDeck].cards);
		// The item numbers of the active deck's equipped cards go into the begin request together
		// with the whole deck pool.
		long[] itemNos = ClientCommonFunc.GetEquipCardNoList(cardDeckPool.decks[cardDeckPool.activeDeck]);

		Entity.BeginStrikeBattleParam beginStrikeBattleParam = new Entity.BeginStrikeBattleParam();
		beginStrikeBattleParam.oppyPlayerId = args._pvpTargetDetailData._playerId;
		beginStrikeBattleParam.cardId = dnaSetDbData.itemDbId;
		beginStrikeBattleParam.pieceNo = dnaCodeDbData.pieceNo;
		// The helper count is fixed at 2. The ranking begin request uses the same value.
		beginStrikeBattleParam.helperCnt = 2;

		beginStrikeBattleParam.cardDeckPool = cardDeckPool;
		beginStrikeBattleParam.itemNos = itemNos;

		// エネルギー、API処理へ渡す
		ClientResource.Post(
				ClientResource.GetUri("/players/{0}/strikeBattle/begin2", _clientLogic._accountClData._playerId),
				beginStrikeBattleParam,
				delegate(Response res) {

					// APIの処理

					Entity.BeginStrikeBattleResult beginStrikeBattleResult = JsonReader.Deserialize<Entity.BeginStrikeBattleResult>(res.recvString);

					// カードデッキ（マタタビ）
					List<BattleKaizinCardData> myPlayerBattleKaizinCardDataList = GetMyPlayerBattleKaizinCardDataList();

					// カードデッキ（ダミーマタタビ情報）
					List<BattleKaizinCardData> opponentBattleKaizinCardDataList = new List<BattleKaizinCardData>();
					// Opponent cards come from the target details in the request args, not from
					// the reply. Each card is tagged with its list index, so a target with three
					// cards yields indices 0, 1 and 2.
					for (int i = 0; i < args._pvpTargetDetailData._kaizinCardList.Count; i++)
					{
						Entity.KaizinCard kaizinCardEntity = args._pvpTargetDetailData._kaizinCardList[i];
						KaizinCardData kaizinCardData = new KaizinCardData(ActorType.Opponent, OpponentType.StrikeTarget, kaizinCardEntity, i);

						BattleKaizinCardData battleKaizinCardData = new BattleKaizinCardData(kaizinCardData, 1);
						opponentBattleKaizinCardDataList.Add(battleKaizinCardData);
					}

					// バトルエネルギー
					int consumedBattleEnergy = CalcSpentBattleEnergy(beginStrikeBattleResult.uc);

					// バトルデータに加える
					_battleData = new PvpBattleData(BattleType.PvpBattle, PvpBattleType.DnaPvpBattle, myPlayerBattleKaizinCardDataList, OpponentType.StrikeTarget, opponentBattleKaizinCardDataList,
							                        args._dnaSetDbId, args._dnaCodeDbId, args._pvpTargetDetailData, consumedBattleEnergy);

					// Stays 0 when the reply's change set has no exp entry. The value only feeds
					// the UI data built below.
					int deltaExp = 0;
					if (beginStrikeBattleResult.uc.exp != null)
					{
						deltaExp = beginStrikeBattleResult.uc.exp.delta;
					}

					// カードデッキ情報をセットする
					List<ActionCvData> buffActionCvDataList = new List<ActionCvData>();

					// Both decks are initialised with the same buffActionCvDataList by ref, user
					// deck first. Buff actions from both sides therefore collect in one list,
					// which the UI data receives.
					_userKaizinCardDeck = new StrikerKaizinCardDeck(this);
					_userKaizinCardDeck.Init(myPlayerBattleKaizinCardDataList, ref buffActionCvDataList);
					BattleKaizinCardDeckData userDeckData = _userKaizinCardDeck.GetBattleKaizinCardDeckData();

					_opponentKaizinCardDeck = new StrikeTargetKaizinCardDeck(this);
					_opponentKaizinCardDeck.Init(opponentBattleKaizinCardDataList, ref buffActionCvDataList);
					BattleKaizinCardDeckData opponentDeckData = _opponentKaizinCardDeck.GetBattleKaizinCardDeckData();

					// The server change set is applied only after both decks are built, and before
					// HandleEnterBattle is started.
					_clientLogic.UpdateUnifiedChanged(beginStrikeBattleResult.uc);

					// ヘルパーエージェント実行完了、setResult 実行を待ってからpvp battle画面へイベント

					HandleEnterBattle(
							    beginStrikeBattleResult.helpers,
								delegate(){

								// This runs only after HandleEnterBattle has finished with the
								// reply's helpers. By then _battleData holds the PvpBattleData
								// stored above.
								PvpBattleData pvpBattleData = _battleData as PvpBattleData;

								PvpBattleUiData pvpBattleUiData = new PvpBattleUiData(
										   pvpBattleData._pvpBattleType,
										   userDeckData,
										   opponentDeckData,
										   buffActionCvDataList,
										   args._pvpTargetDetailData,
										   beginStrikeBattleResult.entrapped,
										   deltaExp,
										   _allOutAttackValue
										   );

								// The UI response goes out before recording starts. PrepareRecord
								// followed by a BattleStartActionData holding the opponent's card
								// list opens the action log that the end handler later closes and
								// sends.
								ClCvEventMgr.SendResEnterStrikeBattleEvent(new ClCvEventMgr.ResEnterStrikeBattleEventArgs(ClientErrorCode.NoError, pvpBattleUiData));

				                // battle actionの記録(BattleStartActionData)
				                ClientActionRecorder.PrepareRecord();

				                ClientActionData actionData = new BattleStartActionData(args._pvpTargetDetailData._kaizinCardList);
				                ClientActionRecorder.RecordClientAction(actionData);
							});
		});
	}

	// player側：バトル画面の終了
	void HandleReqExitStrikeBattleEvent(EventArgs eventArgs)
	{
		// Exit does no server work. It echoes the request's battle type and result type back in
		// the response event.
		ClCvEventMgr.ReqExitStrikeBattleEventArgs args = eventArgs as ClCvEventMgr.ReqExitStrikeBattleEventArgs;

		ClCvEventMgr.SendResExitStrikeBattleEvent(new ClCvEventMgr.ResExitStrikeBattleEventArgs(args._battleType, args._battleResultType));
	}

	// player側：バトル終了処理（リザルトページへの移行前準備）
	protected override void HandleReqBattleResultEvent(EventArgs eventArgs) {
		// The result data stays null unless an end handler builds it.
		ClCvEventMgr.ReqBattleResultEventArgs args = eventArgs as ClCvEventMgr.ReqBattleResultEventArgs;

		BattleResultData battleResultData = null;

		// The server is called only when a battle result has been set or the player retreated.
		// Otherwise the callback fires at once with the current _battleResult and null result
		// data.
		if( ( _battleResult != BattleResultType.InvalidResultType ) || ( args._isRetreat ) ) {
			int winType = 0;

			// A retreat takes precedence over any recorded result and forces Lose without clearing
			// rewards. A Win maps to Outsit. Any other valid result is treated as a loss, maps to
			// Beated, and clears the reward data before its coin count is read.
			if(args._isRetreat) {
				winType = (int)WinType.Retire;
				_battleResult = BattleResultType.Lose;
			}else if(_battleResult == BattleResultType.Win) {
				winType = (int)WinType.Outsit;
			}else { // Lose
				winType = (int)WinType.Beated;
				_battleRewardData.Clear();
			}

			PvpBattleData pvpBattleData = _battleData as PvpBattleData;
			// The branch follows the battle type stored by whichever enter handler built
			// _battleData.
			if(pvpBattleData._pvpBattleType == PvpBattleType.DnaPvpBattle) {
				HandleDnaPvpBattleResult(winType, battleResultData, args._handleResBattleResultEvent);
			}else if(pvpBattleData._pvpBattleType == PvpBattleType.RankingPvpBattle) {
				HandleRankingPvpBattleResult(winType, battleResultData, args._handleResBattleResultEvent);
			}else {
			}
		}else {
			args._handleResBattleResultEvent(new ClCvEventMgr.ResBattleResultEventArgs(_battleResult, battleResultData));
		}
	}

	/// <summary>
	/// Sends the DNA battle end request and builds the result in the reply callback. The result
	/// reaches the caller only through handleResBattleResultEvent, after the server replies.
	/// </summary>
	void HandleDnaPvpBattleResult(int winType, BattleResultData battleResultData, EventHandlerWithArgs handleResBattleResultEvent)
	{
		// DNA情報
		Entity.EndStrikeBattleParam endStrikeBattleParam = new Entity.EndStrikeBattleParam();
		endStrikeBattleParam.winType = winType;

		PvpBattleData pvpBattleData = _battleData as PvpBattleData;
		FillDnaDataToEndStrikeBattleParam(pvpBattleData, endStrikeBattleParam);

		// 報酬
		endStrikeBattleParam.coinCnt = _battleRewardData._coin;

		//send action data first
		ClientActionData actionData = new BattleEndActionData();
		// The end action is appended, the whole log is copied into the request, and the recorder
		// is cleared so the next battle starts with an empty log.
		ClientActionRecorder.RecordClientAction(actionData);
		endStrikeBattleParam.actionData = ClientActionRecorder.GetClientActionData();
		ClientActionRecorder.Clear();

		ClSvEventMgr.Instance.SendEndDnaPvpBattle(endStrikeBattleParam, delegate(Response res) {

			// SV送信　→　結果の受信

			Entity.EndStrikeBattleResult endStrikeBattleResult = JsonReader.Deserialize<Entity.EndStrikeBattleResult>(res.recvString);

			// DNAコード情報
			KaizinCardDataCv dnaCodeDataCv = null;
			// Only a win adds the DNA code locally. On a loss or a retreat, dnaCodeDataCv stays
			// null in the result.
			if (_battleResult == BattleResultType.Win) {
				dnaCodeDataCv = _clientLogic._dnaCodeMgr.AddDnaCode(pvpBattleData._dnaSetDbId, pvpBattleData._dnaCodeDbId);
			}

			// On a win, the piece is added to local DNA data before the server change set is applied;
			// completion is then checked against the reply's dnaPieces.
			_clientLogic.UpdateUnifiedChanged(endStrikeBattleResult.uc);

			// アイテムコレクション情報更新
			bool completionDna = false;
			// Completion is checked only when the reply's change set created items or gifts.
			// Otherwise completionDna stays false.
			if((endStrikeBattleResult.uc.createdItems != null) || (endStrikeBattleResult.uc.createdGifts != null)) {
				completionDna = _clientLogic._dnaCodeMgr.IsComplete(endStrikeBattleResult.uc.dnaPieces);
			}

			// リザルト用データ作成

			DnaPvpBattleResultDataCv dnaPvpBattleResultDataCv = new DnaPvpBattleResultDataCv(
																	_battleResult,
																	pvpBattleData._dnaSetDbId,
																	pvpBattleData._dnaCodeDbId,
																	pvpBattleData._pvpTargetDetailData._name,
																	dnaCodeDataCv,
																	completionDna);

			// 報酬
			int deltaExp = pvpBattleData._consumedBattleEnergy * _clientLogic._expPerBE;

			// Add collection event point to the reward data
			if ( ClCvCommonInterface.Instance._clCtrl.IsExistEvent( MggEventData.EventType.CollectionEvent ) &&
				 endStrikeBattleResult.uc.itemCollectionPnt != null ) {
				// Collection points are added only while a collection event exists and the reply
				// carries a collection point change.
				_battleRewardData.SetCollectionEventPoint( endStrikeBattleResult.uc.itemCollectionPnt.delta );
			}

			// データをセット
			battleResultData = new PvpBattleResultData(
									   _battleResult,
									   _maxDamage,
									   _battleRewardData,
									   dnaPvpBattleResultDataCv,
			                           deltaExp,
									   0, 0, 0, null, 0, null );

			// The DNA result puts zeros and nulls in the ranking-only slots. Its exp is consumed
			// battle energy times _expPerBE, so 2 energy at 5 exp per point gives 10.
			handleResBattleResultEvent(new ClCvEventMgr.ResBattleResultEventArgs(_battleResult, battleResultData));
		});
	}

	/// <summary>
	/// Unlike the DNA end, this request sends the opponent id and the turn count instead of DNA
	/// card data, and the result carries no DNA part.
	/// </summary>
	void HandleRankingPvpBattleResult(int winTypeArg, BattleResultData battleResultData, EventHandlerWithArgs handleResBattleResultEvent)
	{
		// パラメータ作成
		Entity.EndRankingBattleParam endRankingBattleParam = new Entity.EndRankingBattleParam();
		endRankingBattleParam.winType = winTypeArg;

		PvpBattleData pvpBattleData = _battleData as PvpBattleData;

		endRankingBattleParam.oppyPlayerId = pvpBattleData._pvpTargetDetailData._playerId;

		// 報酬
		endRankingBattleParam.coinCnt = _battleRewardData._coin;

		// _turnCount is whatever count the battle reached when the result was requested.
		endRankingBattleParam.turns = _turnCount;

		// 操作ログ
		ClientActionData actionData = new BattleEndActionData();
		ClientActionRecorder.RecordClientAction(actionData);
		endRankingBattleParam.actionData = ClientActionRecorder.GetClientActionData();
		ClientActionRecorder.Clear();

		// サーバAPIの呼び出し
		ClSvEventMgr.Instance.SendEndRankingPvpBattle(endRankingBattleParam, delegate(Response res) {

			// 結果取得
			Entity.EndRankingBattleResult endRankingBattleResult = JsonReader.Deserialize<Entity.EndRankingBattleResult>(res.recvString);

			// The change set is applied before collection points are read, as in the DNA end
			// handler.
			_clientLogic.UpdateUnifiedChanged(endRankingBattleResult.uc);

			// アイテムコレクション情報更新
			if ( ClCvCommonInterface.Instance._clCtrl.IsExistEvent( MggEventData.EventType.CollectionEvent ) &&
				 endRankingBattleResult.uc.itemCollectionPnt != null ) {
				_battleRewardData.SetCollectionEventPoint( endRankingBattleResult.uc.itemCollectionPnt.delta );
			}

			// リザルト用データ作成
			int deltaExp = pvpBattleData._consumedBattleEnergy * _clientLogic._expPerBE;

			// Exp is consumed energy times _expPerBE, so 3 energy at 10 per point gives 30. The
			// rank point delta comes from the change set, while straight wins, rank points, step
			// reward and next-step data come from the reply itself.
			battleResultData = new PvpBattleResultData(
									   _battleResult,
									   _maxDamage,
									   _battleRewardData,
									   null,
			                           deltaExp,
			                           endRankingBattleResult.uc.rankPnt.delta,
									   endRankingBattleResult.straightWins,
									   endRankingBattleResult.rankPnt,
									   endRankingBattleResult.stepReward,
									   endRankingBattleResult.nextStepRankPnt,
									   endRankingBattleResult.nextStepRewards
									   );

			handleResBattleResultEvent(new ClCvEventMgr.ResBattleResultEventArgs(_battleResult, battleResultData));
		});
	}

	//============================
	// Ranking PvpBattle
	//============================

	// player側：バトル画面移行前のパラメータ設定
	void HandleReqEnterRankingPvpBattleEvent(EventArgs eventArgs)
	{
		// バトルエネルギー枯渇時はチェック
		if (_clientLogic._player._curBattleEnergy <= 0)
		{
			// エラー：バトル中断（確認ダイアログ、API呼び出しなどは行わない）
			ClCvEventMgr.SendResEnterRankingPvpBattleEvent(new ClCvEventMgr.ResEnterRankingPvpBattleEventArgs(ClientErrorCode.NotEnoughBattleEnergy, null, 0));
			return;
		}

		// カードデッキの更新
		Entity.CardDeckPool cardDeckPool = ClientCommonFunc.GetCurrentDeckPool();
		// As in the strike enter, the deck is installed and equipped before posting, because the
		// reply callback reads the equipped list.
		ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.SetNewCardDeckPool(cardDeckPool);

		// 日々のカードを装備
		ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.EquipKaizinCardList(cardDeckPool.decks[cardDeckPool.activeDeck].cards);

		long[] itemNos = ClientCommonFunc.GetEquipCardNoList(cardDeckPool.decks[cardDeckPool.activeDeck]);

		Entity.BeginRankingBattleParam beginRankingBattleParam = new Entity.BeginRankingBattleParam();
		// Unlike the strike begin request, no opponent or DNA ids are sent. The server chooses the
		// opponent and returns it as oppy.
		beginRankingBattleParam.helperCnt = 2;
		beginRankingBattleParam.cardDeckPool = cardDeckPool;
		beginRankingBattleParam.itemNos = itemNos;

		// エネルギー、API処理へ渡す
		ClientResource.Post(
				ClientResource.GetUri("/players/{0}/rankingBattle/begin", _clientLogic._accountClData._playerId),
				beginRankingBattleParam,
				delegate(Response res) {

					// APIの処理

					Entity.BeginRankingBattleResult beginRankingBattleResult = JsonReader.Deserialize<Entity.BeginRankingBattleResult>(res.recvString);

					// drop on last battle, oppy player info is null, return no target, send confirm dialog
					if(beginRankingBattleResult.oppy == null) {
						// When this early return is taken, no battle data or decks are built, so
						// _battleData keeps its previous value.
						ClCvEventMgr.SendResEnterRankingPvpBattleEvent(new ClCvEventMgr.ResEnterRankingPvpBattleEventArgs(ClientErrorCode.NotFoundTarget, null, 0));
						return;
					}

					// カードデッキ（マタタビ）
					List<BattleKaizinCardData> myPlayerBattleKaizinCardDataList = GetMyPlayerBattleKaizinCardDataList();

					// カードデッキ（ダミーマタタビ情報）
					PvpTargetDetailData pvpTargetDetailData = new PvpTargetDetailData(beginRankingBattleResult.oppy);
					List<BattleKaizinCardData> opponentBattleKaizinCardDataList = new List<BattleKaizinCardData>();
					// Opponent cards come from the reply's oppy, wrapped in a fresh
					// PvpTargetDetailData, and are indexed by position the same way as in the
					// strike path.
					for (int i = 0; i < pvpTargetDetailData._kaizinCardList.Count; i++)
					{
						Entity.KaizinCard kaizinCardEntity = pvpTargetDetailData._kaizinCardList[i];
						KaizinCardData kaizinCardData = new KaizinCardData(ActorType.Opponent, OpponentType.StrikeTarget, kaizinCardEntity, i);

						BattleKaizinCardData battleKaizinCardData = new BattleKaizinCardData(kaizinCardData, 1);
						opponentBattleKaizinCardDataList.Add(battleKaizinCardData);
					}

					// バトルエネルギー
					int consumedBattleEnergy = CalcSpentBattleEnergy(beginRankingBattleResult.uc);

					// バトルデータに加える
					_battleData = new PvpBattleData(BattleType.PvpBattle, PvpBattleType.RankingPvpBattle, myPlayerBattleKaizinCardDataList, OpponentType.StrikeTarget, opponentBattleKaizinCardDataList,
							1, 111310010, pvpTargetDetailData, consumedBattleEnergy);

					// The battle data above stores the fixed literals 1 and 111310010 as its DNA
					// set and code ids. The ranking end path reads neither of them.
					int deltaExp = 0;
					if (beginRankingBattleResult.uc.exp != null)
					{
						deltaExp = beginRankingBattleResult.uc.exp.delta;
					}

					// カードデッキ情報をセットする
					List<ActionCvData> buffActionCvDataList = new List<ActionCvData>();

					_userKaizinCardDeck = new StrikerKaizinCardDeck(this);
					// The same shared buff list by ref, user deck first, as in the strike enter.
					_userKaizinCardDeck.Init(myPlayerBattleKaizinCardDataList, ref buffActionCvDataList);
					BattleKaizinCardDeckData userDeckData = _userKaizinCardDeck.GetBattleKaizinCardDeckData();

					_opponentKaizinCardDeck = new StrikeTargetKaizinCardDeck(this);
					_opponentKaizinCardDeck.Init(opponentBattleKaizinCardDataList, ref buffActionCvDataList);
					BattleKaizinCardDeckData opponentDeckData = _opponentKaizinCardDeck.GetBattleKaizinCardDeckData();

					_clientLogic.UpdateUnifiedChanged(beginRankingBattleResult.uc);

					// ヘルパーエージェント実行完了、setResult 実行を待ってからpvp battle画面へイベント

					HandleEnterBattle(
							    beginRankingBattleResult.helpers,
								delegate(){

								PvpBattleData pvpBattleData = _battleData as PvpBattleData;

								// The entrapped slot is always false here, while the strike path
								// takes it from the reply. The response also passes the reply's
								// oppyType.
								PvpBattleUiData pvpBattleUiData = new PvpBattleUiData(
										   pvpBattleData._pvpBattleType,
										   userDeckData,
										   opponentDeckData,
										   buffActionCvDataList,
										   pvpTargetDetailData,
										   false,
										   deltaExp,
										   _allOutAttackValue
										   );

								ClCvEventMgr.SendResEnterRankingPvpBattleEvent(new ClCvEventMgr.ResEnterRankingPvpBattleEventArgs(ClientErrorCode.NoError, pvpBattleUiData, beginRankingBattleResult.oppyType));
							});
				});
	}

	// player側：バトル画面の終了
	void HandleReqExitRankingPvpBattleEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ReqExitRankingPvpBattleEventArgs args = eventArgs as ClCvEventMgr.ReqExitRankingPvpBattleEventArgs;

		// Like the strike exit, this only echoes the battle type and result type back.
		ClCvEventMgr.SendResExitRankingPvpBattleEvent(new ClCvEventMgr.ResExitRankingPvpBattleEventArgs(args._battleType, args._battleResultType));
	}
}
