/*
 * Holds the state shared by every battle card display: the card's data, the action effect now
 * playing and the card's skill icons. A deck calls Init once, then ActivateAndUpdateUi for each
 * card, which stores the data, shows the card and refreshes it. Subclasses override UpdateUi and
 * the Start*Action methods to pick their art and effects. Skill icons are grouped by card set and
 * slot, added by AddSkillIcon, shown by UpdateUi and aged by EndBattleTurn.
 */
using System.Collections.Generic;




//! カイジンカードＵＩ管理クラス
public abstract class KaizinCardUiCtrl : UiCtrl
{
	// ---------------------------------------------
	// public 変数
	// ---------------------------------------------
	//! カイジンカードデッキＵＩ管理クラス
	public KaizinCardDeckUiCtrl	_KaizinCardDeckUiCtrl;

	//! スペシャルアクション名メッセージのＵＩ管理クラス
	public	PrefabSlot		_MiniSimpleMsgUiPs;

	//! スキル効果表示ＵＩ管理クラス
	public	PrefabSlot		_SkillEffectDispUiPs;

	//! スキルアイコン達管理クラス
	public	PrefabSlot		_SkillIconsUiPs;

	// ---------------------------------------------
	// プロパティ
	// ---------------------------------------------
	//! miniメッセージのＵＩ管理クラス取得
	public	SpecialActionNameUiCtrl	_skillNameMsgUiCtrl{
		get;	private set;
	}

	//! スキル効果表示ＵＩ管理クラス
	public	SkillEffectDispUiCtrl	_skillEffectDispUiCtrl{
		get;	private set;
	}

	//! スキルアイコン達管理クラス
	public	SkillIconsUiCtrl	_skillIconsUiCtrl{
		get;	private set;
	}

	//! カイジンカード№
	public	long			_kaizinCardNo
	{
		// Reads through _battleKaizinCardCvData, so it is only valid after UpdateData has stored
		// card data.
		get{	return	_battleKaizinCardCvData._battlekaizinCardData._no;	}
	}

	//! カイジンカードDBID
	public	int				_kaizinCardDbId
	{
		get{	return	_battleKaizinCardCvData._battlekaizinCardData._id;	}
	}


	
	// ---------------------------------------------
	// 変数
	// ---------------------------------------------
	//! 戦略カードデータ
	protected	BattleKaizinCardCvData	_battleKaizinCardCvData;

	//! アクションサウンド
	protected	SfxContainer		_actionSfx;

	/// <summary>
	/// Icon lists per card position, keyed by set index * 3 + slot index; for example, set 1 and
	/// slot 2 give key 5.
	/// </summary>
	protected  Dictionary<int, SkillIconsKzCardData> _skillIconKzCardDic = new Dictionary<int, SkillIconsKzCardData>();
	
	// ---------------------------------------------
	// クラス関数
	// ---------------------------------------------
	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 初期化
	public	override	void	Init( IUiInitData initData = null )
	{
		base.Init( initData );

		// Each helper is optional: a missing prefab slot leaves its property null, and Activate
		// and UpdateUi skip null helpers.
		if( _MiniSimpleMsgUiPs != null )
		{
			_skillNameMsgUiCtrl = _MiniSimpleMsgUiPs._go.GetComponent<SpecialActionNameUiCtrl>();
		}

		if( _SkillEffectDispUiPs != null ){
			_skillEffectDispUiCtrl = _SkillEffectDispUiPs._go.GetComponent<SkillEffectDispUiCtrl>();
			_skillEffectDispUiCtrl.Init();
		}

		if( _SkillIconsUiPs != null ){
			_skillIconsUiCtrl = _SkillIconsUiPs._go.GetComponent<SkillIconsUiCtrl>();
			_skillIconsUiCtrl.Init();
		}
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] アクティブ化
	public	override	void	Activate()
	{
		base.Activate();

		if( _skillNameMsgUiCtrl != null )
		{
			_skillNameMsgUiCtrl.Deactivate();
		}

		if( _skillEffectDispUiCtrl != null ){
			_skillEffectDispUiCtrl.Deactivate();
		}

		if( _skillIconsUiCtrl != null ){
			_skillIconsUiCtrl.Deactivate();
		}		
	}

	//! カイジンカードデータを更新してアクティブ化して表示を更新
	public	virtual	void	ActivateAndUpdateUi( BattleKaizinCardCvData cvData )
	{
		// The data must be stored first because UpdateUi and its overrides read
		// _battleKaizinCardCvData. Activate runs before UpdateUi so that icons it hides can be
		// shown again by the refresh.
		UpdateData( cvData );

		Activate();
		UpdateUi();
	}

	//! 戦略カードデータを更新
	public	void	UpdateData( BattleKaizinCardCvData cvData )
	{
		_battleKaizinCardCvData = cvData;
	}

	//! 表示を更新
	public	virtual	void	UpdateUi()
	{
		if( _skillIconsUiCtrl != null ){
			// Uses the same key formula as AddSkillIcon; a position with no stored icons leaves
			// the icon display hidden, as Activate left it.
			int key = _battleKaizinCardCvData._kzCardSetIndex * 3  + _battleKaizinCardCvData._battleSlotIndex;
			if( _skillIconKzCardDic.ContainsKey(key)){
				SkillIconsKzCardData kzCard = _skillIconKzCardDic[key];
				List<Skill.SkillIconData> iconDataList = kzCard._skillIconDataList;
				_skillIconsUiCtrl.ActivateAndUpdateUi( iconDataList );
			}
		}
	}


	//! 攻撃アクションを開始
	public	virtual	void	StartAttackAction( SfxEventCallback sfxEventCb, ref int sfxInstanceId )
	{
	}

	//! 回復アクションを開始
	public	virtual	void	StartRecoveryAction( SfxEventCallback sfxEventCb, ref int sfxInstanceId )
	{
		// Kept in _actionSfx so StopAction can unload it; the instance id goes back to the caller
		// through the ref parameter.
		_actionSfx = SfxManager.instance.LoadSfxBySfxId( "recovery", 0.0f, gameObject, sfxEventCb );
		sfxInstanceId = _actionSfx.GetInstanceID();
	}

	//! スキル効果表示ＵＩアクションを開始
	public	virtual	void	StartSkillEffectDispUiAction( SfxEventCallback sfxEventCb, ref int sfxInstanceId )
	{
		_actionSfx = SfxManager.instance.LoadSfxBySfxId( "ConsumedBc", sfxEventCb );
		
		// _skillEffectDispUiCtrl is not null-checked here, so the skill-effect prefab slot must
		// have been set before Init.
		_actionSfx.SetGameObjectSlot( "ConsumedBcUi", _skillEffectDispUiCtrl.gameObject );

		sfxInstanceId = _actionSfx.GetInstanceID();
	}

	//! 死亡アクションを開始
	public	virtual	void	StartDieAction()
	{
	}

	//! 対象アクションを停止
	public void		StopAction()
	{
		// Only the effect held in _actionSfx is unloaded; clearing the field drops the reference
		// to it.
		SfxManager.instance.UnloadSfx( _actionSfx );
		_actionSfx = null;
	}

	//! 攻撃アクションを処理
	public	void	HandleAttackAction()
	{
		HandleAction();
	}

	//! 捜索アクションを処理
	public	virtual	void	HandleSearchAction()
	{
		HandleAction();
	}

	//! 睡眠アクションを処理
	public	void	HandleSleepAction()
	{
		HandleAction();
	}

	//! 支援アクションを処理
	public	void	HandleSupportAction()
	{
		HandleAction();
	}

	//! アクションを処理
	protected	void	HandleAction()
	{
		// All four Handle*Action methods end here; only HandleSearchAction is virtual.
		StartBeAttackedAni();
	}

	//! 被攻撃（仮）アニメーションを開始
	protected	void	StartBeAttackedAni()
	{
		// The shake effect is not kept in _actionSfx, so StopAction does not unload it.
		SfxContainer			beAttackedSfx = SfxManager.instance.LoadSfxBySfxId( "card_shaker" );

		beAttackedSfx.SetGameObjectSlot( "ShakeTarget", gameObject );
		beAttackedSfx.SetGameObjectSlot( "ColorTarget", gameObject );
	}
	//! スキルid情報を追加する
	public		void	AddSkillIcon( int kzCardSetIndex, int battleSlotIndex, string spriteName,int remainTurn  ){
		// Example: set 0 and slot 1 give key 1. A new key gets a fresh list and an existing key is
		// appended to, so entries with the same sprite sit side by side. The icon display is then
		// refreshed with that position's list.
		int key = kzCardSetIndex *  3  + battleSlotIndex;

		List<Skill.SkillIconData> iconDataList = null;
		if( ! _skillIconKzCardDic.ContainsKey( key ) ){
			SkillIconsKzCardData newData = new SkillIconsKzCardData();
			newData._skillIconDataList.Add( new Skill.SkillIconData(spriteName,remainTurn) );
			_skillIconKzCardDic.Add( key, newData );

			iconDataList = newData._skillIconDataList;
		}else{
			SkillIconsKzCardData kzCard = _skillIconKzCardDic[key];
			kzCard._skillIconDataList.Add( new Skill.SkillIconData(spriteName,remainTurn) );
			iconDataList = kzCard._skillIconDataList;
		}

		if( _skillIconsUiCtrl != null ){
			_skillIconsUiCtrl.ActivateAndUpdateUi( iconDataList );
		}
	}

	/// <summary>
	/// Ages the stored icons of every position by one turn; the display is not redrawn until the
	/// next UpdateUi or AddSkillIcon.
	/// </summary>
	public		void	EndBattleTurn(){
		foreach( var data in _skillIconKzCardDic.Values ){
			// ターン終了処理毎にスキルアイコンの残りターンを減らす
			var _list = new List<Skill.SkillIconData>( data._skillIconDataList );
			foreach( var iconData in _list ){
				iconData._remainTurn--;
				if( iconData._remainTurn <= 0 ){
					data._skillIconDataList.Remove( iconData );
				}
			}
		}
	}
}

public class SkillIconsKzCardData {
	public List<Skill.SkillIconData> _skillIconDataList = new List<Skill.SkillIconData>();
}
