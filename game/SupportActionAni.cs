
/// <summary>
/// Shows a friend panel for each friend attack and plays one shared link effect with every panel
/// bound to it. Each Hit event applies the next friend attack to the target deck in list order. The
/// animation ends once the checker reports all effects at StartNext, and End also hides every
/// friend panel. With no friend attacks it ends at once.
/// </summary>
public class SupportActionAni : ActionAni
{
	private SupportActionCvData _supportActionCvData;
	private SfxContainer _friendIntroSfx;
	private int _curFriendAttackIndex;

	public SupportActionAni( KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl, SupportActionCvData supportActionCvData )
		:base( kaizinCardDeckUiCtrl )
	{
		_supportActionCvData = supportActionCvData;
	}
	
	public override void Start( CallbackType endCb )
	{
		base.Start( endCb );

		if( _supportActionCvData._friendAttackActionCvDataList.Count > 0 ){
			string sfxKey = null;
			if( _supportActionCvData._friendAttackActionCvDataList.Count == 1 )
			{
				sfxKey = "ThreeLinkKaizin0";
			}
			else if( _supportActionCvData._friendAttackActionCvDataList.Count == 2 )
			{
				sfxKey = "ThreeLinkKaizin2";
			}

			_friendIntroSfx = SfxManager.instance.LoadSfxBySfxId( sfxKey, SfxEventCb );
			
			for( int i=0; i<_supportActionCvData._friendAttackActionCvDataList.Count; ++i ){
				var cvData = _supportActionCvData._friendAttackActionCvDataList[i];
				StartFriend( _friendIntroSfx,i, cvData );
			}
		} else {
			End();
		}
	}

	/// <summary>
	/// Overridden so every friend panel is hidden on each end path, including the immediate one
	/// taken when there are no friend attacks.
	/// </summary>
	protected override void End ()
	{
		base.End ();
		
		// 友情攻撃Ui消す
		foreach( var friendUiCtrl in _kaizinCardDeckUiCtrl._FriendUiCtrlList ){
			friendUiCtrl.Deactivate();
		}
	}
	
	public override void Stop()
	{
	}
	
	private void StartFriend( SfxContainer sfxContainer, int index, FriendAttackActionCvData cvData )
	{
		var action = cvData._action as FriendAttackAction;
		
		// Friend index i uses panel i, so the deck needs at least as many friend panels as friend
		// attacks.
		var friendUiCtrl  = _kaizinCardDeckUiCtrl._FriendUiCtrlList[index];
		friendUiCtrl.ActivateAndUpdateUi( action._friendInfo );
		
		// フレンドイラスト
		var slotName1 = string.Format( "leader0{0}", index+1 );
		sfxContainer.SetGameObjectSlot( slotName1, friendUiCtrl._FriendIllustTx.gameObject );
		
		// フレンド名
		var slotName2 = string.Format( "name0{0}", index+1 );
		sfxContainer.SetGameObjectSlot( slotName2, friendUiCtrl._FriendNameUiCtrl.gameObject );
		
		for( int i=0; i<3; ++i ){
			var slotName3 = string.Format( "kaizin0{0}-{1}", index+1, i+1 ); // 1スタート
			sfxContainer.SetGameObjectSlot( slotName3, friendUiCtrl._KaizinCardThumbUiList[i] );
		}
	}

	protected override void HandleSfxEvent( SfxContainer cont, SfxEventType eventType, string slotName )
	{
		// 終了を判定したいものが複数ある場合はチェッカーを使うこと
		_sfxEventChecker.UpdateSfxEventType( cont.GetInstanceID(), eventType );
		
		switch( eventType ){
		case SfxEventType.Hit:
			Hit();
			break;
		case SfxEventType.StartNext:
			if( _sfxEventChecker.IsAllStartNextSfxEventType() ){
				End();
			}
			break;
		}
	}
	
	private void Hit()
	{
		var kaizinCardDeckUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl( _supportActionCvData._action._targetActorType );
		if( _curFriendAttackIndex < _supportActionCvData._friendAttackActionCvDataList.Count ){
			var cvData = _supportActionCvData._friendAttackActionCvDataList[_curFriendAttackIndex];
			kaizinCardDeckUiCtrl.HandleAttackAction( cvData );
		}
		// The index advances even past the end of the list, so surplus Hit events apply nothing.
		_curFriendAttackIndex++;
	}
}
