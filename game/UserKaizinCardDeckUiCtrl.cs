/*
 * Drives the player's card deck in battle. Init records the battle UI and sets up the buff-item
 * icons. Activation hides the cards and requests the current battle items, and the appear
 * animation then shows the current card set. Cards are matched to UI slots by index, either for
 * the current set or for all sets flattened. Attack handling first checks whether the deck's
 * current action is an evade: evades play only an evasion effect, while other actions play hit
 * reactions and damage numbers and change guts.
 */
using UnityEngine;
using System.Collections.Generic;

//! ユーザー側カイジンカードデッキＵＩ管理クラス
public class UserKaizinCardDeckUiCtrl : KaizinCardDeckUiCtrl
{
	// ---------------------------------------------
	// public 変数
	// ---------------------------------------------
	//! 自分のターンになったことを示すＵＩ
	public GameObject _BgUi;
	//! バトルアイテムアイコン達管理クラス
	public PrefabSlot _battleBuffItemIconsUiPs;

	
	// ---------------------------------------------
	// プロパティ
	// ---------------------------------------------
	//! バトルアイテムアイコン達管理クラス取得
	public	BuffItemIconsUiCtrl				_buffItemIconsUiCtrl{
		get;	private set;
	}


	// ---------------------------------------------
	// クラス関数
	// ---------------------------------------------
	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 初期化
	public	override	void	Init( IUiInitData initData = null )
	{
		base.Init( initData );

		// Set after base.Init so the user actor type replaces any base value.
		_actorType = ActorType.User;

		// initData must be a UserKaizinCardDeckUiInitData; the as cast yields null for any other
		// type or for the default null, and the next line then throws.
		UserKaizinCardDeckUiInitData		userKaizinCardDeckUiInitData
			= initData as UserKaizinCardDeckUiInitData;

		_BattleUiCtrl = userKaizinCardDeckUiInitData._battleUiCtrl;

		//バトルアイテムのアイコン初期化
		_buffItemIconsUiCtrl = _battleBuffItemIconsUiPs._go.GetComponent<BuffItemIconsUiCtrl>();
		// The buff-item prefab slot must be assigned.
		_buffItemIconsUiCtrl.Init(null);
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] アクティブ化して表示を更新
	public	override	void	ActivateAndUpdateUi( BattleKaizinCardDeckData deckData )
	{
		base.ActivateAndUpdateUi( deckData );

		// Cards, background and guts display stay hidden until StartAppearCardAni shows them.
		DeactivateAllCardUi();

		NGUITools.SetActive( _BgUi, false );
		_GutsUiCtrl.Deactivate();

		//ClCvMgr から、ユーザー、ほか共通バトルアイテム情報を取得
		ClCvEventMgr.SendReqActivityBattleNormalItemsEvent(null, (eventArgs)=>
		{
			ClCvEventMgr.ResActivityBattleNormalItemsEventArgs e = eventArgs as ClCvEventMgr.ResActivityBattleNormalItemsEventArgs;
			_buffItemIconsUiCtrl.UpdateUi(e._activityNormalItems);
		});
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] ｶｲｼﾞﾝｶｰﾄﾞデッキUIをアクティブ化
	public	override	void	Activate()
	{
		base.Activate();
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] ｶｲｼﾞﾝｶｰﾄﾞｾｯﾄUIを更新
	public	override	void	UpdateBattleKaizinCardSetUi( BattleKaizinCardSetCvData cvData )
	{
		for( int sIdx=0; sIdx<_KaizinCardUiCtrlList.Length; ++sIdx )
		{
			KaizinCardUiCtrl				kaizinCardUiCtrl = _KaizinCardUiCtrlList[sIdx];

			// UI slots beyond the set's card count are deactivated.
			if( sIdx < cvData._battleKaizinCardCvDataList.Count )
			{
				BattleKaizinCardCvData		battleKaizinCardCvData = cvData._battleKaizinCardCvDataList[sIdx];

				kaizinCardUiCtrl.ActivateAndUpdateUi( battleKaizinCardCvData );
			}
			else
			{
				kaizinCardUiCtrl.Deactivate();
			}
		}
	}
	//! すべてのバトルカードのＵＩを更新
	public override void UpdateAllBatleKaizinCardUi(){
		List<BattleKaizinCardCvData> allBattleKaizinCardCvDataList = new List<BattleKaizinCardCvData>();
		// Joins every set's cards in set order; for example, sets of 3 and 2 cards give 5 entries,
		// so with 6 UI slots the last one is deactivated.
		foreach( BattleKaizinCardSetCvData cvData in _battleKaizinCardDeckData._battleKaizinCardSetCvDataList ){
			allBattleKaizinCardCvDataList.AddRange( cvData._battleKaizinCardCvDataList );
		}

		for( int sIdx=0; sIdx<_KaizinCardUiCtrlList.Length; ++sIdx )
		{
			KaizinCardUiCtrl				kaizinCardUiCtrl = _KaizinCardUiCtrlList[sIdx];

			if( sIdx < allBattleKaizinCardCvDataList.Count )
			{
				BattleKaizinCardCvData		battleKaizinCardCvData = allBattleKaizinCardCvDataList[sIdx];

				kaizinCardUiCtrl.ActivateAndUpdateUi( battleKaizinCardCvData );
			}
			else
			{
				kaizinCardUiCtrl.Deactivate();
			}
		}
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] カイジンカードが登場する演出を開始
	public	override	void	StartAppearCardAni()
	{
		base.StartAppearCardAni();

		BattleKaizinCardSetCvData			cvData = _battleKaizinCardDeckData.GetCurKaizinCardSetCvData();

		SfxContainer		appearSfx = SfxManager.instance.LoadSfxBySfxId( "user_appear" );

		for( int sIdx=0; sIdx<_KaizinCardUiCtrlList.Length; ++sIdx )
		{
			KaizinCardUiCtrl				kaizinCardUi = _KaizinCardUiCtrlList[sIdx];

			if( sIdx < cvData._battleKaizinCardCvDataList.Count )
			{
				kaizinCardUi.Activate();
				// Uses the data each card already holds; no new data is stored here.
				kaizinCardUi.UpdateUi();

				string			linkKeyStr = "kaizin"+sIdx.ToString();
				// Each shown card is bound to the appear effect slot named after its index, such
				// as "kaizin0".
				appearSfx.SetGameObjectSlot( linkKeyStr, kaizinCardUi.gameObject );
			}
			else
			{
				kaizinCardUi.Deactivate();
			}
		}

		NGUITools.SetActive( _BgUi, true );
		_GutsUiCtrl.Activate();
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 攻撃アクションを処理
	public override	void	HandleAttackAction( CardAttackActionCvData cvData )
	{
		base.HandleAttackAction( cvData );

		// The evade check reads the deck's current action, not the attack data; on an evade the
		// targeted card only plays the evasion effect, and guts stay unchanged.
		if( _actionCvData._action._actionType == ActionType.Evade ){

			int			battleSlotIndex = cvData._cardAttackAction._battleSlotIndex;
			
			if( 0<=battleSlotIndex && battleSlotIndex<_KaizinCardUiCtrlList.Length )
			{
				KaizinCardUiCtrl			KaizinCardUiCtrl = _KaizinCardUiCtrlList[battleSlotIndex];
				
				if( KaizinCardUiCtrl.IsActive() )
				{
					SfxContainer evationSfx = SfxManager.instance.LoadSfxBySfxId( "evasion" );
					evationSfx.SetGameObjectSlot( "kaizin", KaizinCardUiCtrl.gameObject );
				}
			}
			
		}else{
			
			int			battleSlotIndex = cvData._cardAttackAction._battleSlotIndex;

			if( 0<=battleSlotIndex && battleSlotIndex<_KaizinCardUiCtrlList.Length )
			{
				KaizinCardUiCtrl			KaizinCardUiCtrl = _KaizinCardUiCtrlList[battleSlotIndex];

				if( KaizinCardUiCtrl.IsActive() )
				{
					KaizinCardUiCtrl.HandleAttackAction();
				}
			}

			if( 0<=battleSlotIndex && battleSlotIndex<_BeAttackedGoList.Length )
			{
				GameObject				beAttackedTargetGo = _BeAttackedGoList[battleSlotIndex];

				// The hit reaction is picked by the attack type id carried in the card action.
				_BattleUiCtrl.StartBeAttackedAni( beAttackedTargetGo, cvData._cardAttackAction._attackTypeDbId );

				_BattleUiCtrl.StartDamageAni( beAttackedTargetGo.transform.position, cvData._cardAttackAction._damage );			
			}

			// Negated so the damage is subtracted from guts.
			ChangeCurGutsAndGutsUi( -cvData._cardAttackAction._damage );
		}
	}
	// <!-------------------------------------------->
	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 攻撃アクションを処理
	public override void	HandleAttackAction( AttackActionCvData attackActionCvData )
	{
		if( _actionCvData._action._actionType == ActionType.Evade ){
			// Every active card plays its own evasion effect; no damage numbers or guts changes
			// follow.
			foreach( KaizinCardUiCtrl KaizinCardUiCtrl in _KaizinCardUiCtrlList ){
				if( KaizinCardUiCtrl.IsActive() ){
					SfxContainer evationSfx = SfxManager.instance.LoadSfxBySfxId( "evasion" );
					evationSfx.SetGameObjectSlot( "kaizin", KaizinCardUiCtrl.gameObject );
				}
			}
		}else{

			foreach( KaizinCardUiCtrl KaizinCardUiCtrl in _KaizinCardUiCtrlList )
			{
				if( KaizinCardUiCtrl.IsActive() )
				{
					KaizinCardUiCtrl.HandleAttackAction();
				}
			}

			foreach( CardAttackActionCvData cardAttackActionCvData in attackActionCvData._cardAttackActionCvDataList )
			{
				int			battleSlotIndex = cardAttackActionCvData._cardAttackAction._battleSlotIndex;

				if( 0<=battleSlotIndex && battleSlotIndex<_BeAttackedGoList.Length )
				{
					GameObject				beAttackedTargetGo = _BeAttackedGoList[battleSlotIndex];

					_BattleUiCtrl.StartBeAttackedAni( 
						beAttackedTargetGo, attackActionCvData._attackTypeDbId );

					_BattleUiCtrl.StartDamageAni( 
						beAttackedTargetGo.transform.position, cardAttackActionCvData._cardAttackAction._damage );			
				}
			}

			// Guts are taken from the action's target value instead of being reduced per hit.
			_curGuts = attackActionCvData._targetCurGuts;
			_GutsUiCtrl.UpdateUi( _curGuts, _maxGuts );
		}
	}
}
