/*
 * Shows one area entry in a horizontally swiping list: its name, description, icon, cleared mark,
 * lock overlay and one portrait per hero slot. ActivateAndUpdateUi binds the entry to its list,
 * index and area data. UpdateUi then fills the widgets from the caption database and from the
 * client's cleared and per-area save state. A click on an unlocked entry asks the server to
 * refresh that area's data, and once the reply arrives it moves to stage selection for that area.
 * Drag and press are ignored while a scene event waits on its UI-indicate condition.
 */
using System;
using UnityEngine;

public class AreaInfoUiCtrl : HorizontalSwipingUiCtrl
{
	public AreaInfoUiListCtrl	_areaInfoUiListCtrl;
	public UILabel _areaNameLb;
	public UILabel _areaDescLb;
	public UITexture _areaIconTx;
	public GameObject _lockUi;
	public UISprite _clearSp;

	public GameObject[] _heroPortraitUiList;

	/// <summary>
	/// Area the entry currently shows; the lock and portrait updates read this field rather than
	/// UpdateUi's parameter.
	/// </summary>
	private AreaDbData  _areaDbData;

	//___________________________________________________

	public override void Init( IUiInitData initData = null )
	{
		base.Init(initData);
	}

	//___________________________________________________

	public override void Reset()
	{
		base.Reset();
	}

	//___________________________________________________

	public void ActivateAndUpdateUi( AreaInfoUiListCtrl areaInfoUiListCtrl, int index, AreaDbData areaDbData )
	{
		Activate();

		// Both the base list reference and the typed one are set, so base swipe handling and this
		// class use the same list.
		_horizontalSwipingUiListCtrl = areaInfoUiListCtrl;
		_areaInfoUiListCtrl = areaInfoUiListCtrl;
		_uiIndex = index;
		_areaDbData = areaDbData;

		// The field must be assigned before UpdateUi runs, since UpdateLockIcon and
		// UpdateHeroPortrait read _areaDbData, not the argument.
		UpdateUi( _areaDbData );
	}

	//___________________________________________________

	public void UpdateUi( AreaDbData areaDbData  )
	{
		_areaNameLb.text = CapDbMgr.GetCap( areaDbData.nameCapId );
		_areaDescLb.text = CapDbMgr.GetCap( areaDbData.descCapId );
		SpriteLoader.LoadSprite( _areaIconTx, areaDbData.iconPath );

		// Only the cleared case tints the icon; the other branch only hides the clear sprite.
		bool isCleared = ClCvCommonInterface.Instance._clCtrl.IsAreaCleared( areaDbData.id );
		if( isCleared == true )
		{
			NGUITools.SetActive( _clearSp.gameObject, true );
			_areaIconTx.color = ClientViewConst._colorSetting._areaClearedIconColor;
		}
		else
		{
			NGUITools.SetActive( _clearSp.gameObject, false );
		}

		UpdateLockIcon();
		UpdateHeroPortrait();
	}

	//___________________________________________________

	private void UpdateLockIcon()
	{
		// An area with no previous area is never locked; any other area stays locked until its
		// previous area is cleared.
		AreaDbData prevAreaDbData = AreaDbMgr.Instance.GetPrevAreaDbData( _areaDbData.id );

		if( prevAreaDbData != null )
		{
			bool isLocked = false;
			bool isPrevCleared = ClCvCommonInterface.Instance._clCtrl.IsAreaCleared( prevAreaDbData.id );

			if( isPrevCleared == false )
			{
				isLocked = true;
			}

			if( _lockUi != null )
			{
				NGUITools.SetActive( _lockUi, isLocked );
			}
		}
		else
		{
			NGUITools.SetActive( _lockUi, false );
		}
	}

	//_________________________________________________

	private void UpdateHeroPortrait()
	{
		AreaData areaData = ClCvCommonInterface.Instance._clCtrl.GetAreaData( _areaDbData.id );

		for( int i = 0; i < _heroPortraitUiList.Length; ++i )
		{
			// A slot stays Hidden when the client holds no AreaData for this area.
			HeroClearState heroClearState = HeroClearState.Hidden;

			if( areaData != null )
			{
				// Portrait index i reads heroes[i], so the saved array needs at least as many
				// entries as there are portraits.
				heroClearState = ( HeroClearState )areaData._svData.heroes[i];
			}

			GameObject heroPortraitUi = _heroPortraitUiList[i];
			heroPortraitUi.GetComponent<HeroPortraitUiCtrl>().UpdateUi( _areaDbData.id, i, heroClearState );
		}
	}

	//___________________________________________________

	public override void HandleClick()
	{
		// The lock overlay's visibility doubles as the locked flag, so a click on a locked entry
		// does nothing.
		if( _lockUi.activeInHierarchy == true )
		{
			return;
		}

		ClCvEventMgr.SendReqUpdateAreaDataEvent(
			new ClCvEventMgr.ReqUpdateAreaDataEventArgs( _areaDbData.id ),
			( (EventArgs eventArgs ) =>
			{
				// Navigation and the sound run only in the reply callback, so stage selection
				// opens after the area data request has answered.
				StageSelectUiData stageSelectUiData = new StageSelectUiData( _areaDbData.id );
				CvEventMgr.SendMoveMissionSelectChildUiEvent(
					new CvEventMgr.MoveMissionSelectChildUiEventArgs( UiId.StageSelectUi, stageSelectUiData ) );

				ClientViewConst._soundMgrCtrl.PlayEffectSound( "window_change" );
			}));
	}

	//___________________________________________________
	//___________________________________________________

	protected override void OnDrag( Vector2 delta )
	{
		SceneEventUiNewCtrl sceneEvtUiCtrl = GetSceneEventUiCtrl();

		if( sceneEvtUiCtrl.IsDoingSceneEvent(false) == true
		&&  sceneEvtUiCtrl._cmdExecuteUiCtrl._isWaitCmdEndCondition_UiIndicate == true )
		{
			//UiIndicate中に動かせると,UiIndicateの設定以外のボタンを押して,意図しない動作をする
			return;
		}
		base.OnDrag( delta );
	}

	//___________________________________________________

	protected override void OnPress( bool isDown )
	{
		// Same guard as OnDrag, so a press can't begin a swipe or click while the indicate step is
		// pending.
		SceneEventUiNewCtrl sceneEvtUiCtrl = GetSceneEventUiCtrl();
		
		if( sceneEvtUiCtrl.IsDoingSceneEvent(false) == true
		&&  sceneEvtUiCtrl._cmdExecuteUiCtrl._isWaitCmdEndCondition_UiIndicate == true )
		{
			//UiIndicate中に動かせると,UiIndicateの設定以外のボタンを押して,意図しない動作をする
			return;
		}
		base.OnPress( isDown );
	}
}
