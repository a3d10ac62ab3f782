/*
 * Builds the horizontally swiped row of stage cards for one area. ActivateAndUpdateUi loads the
 * area's stages from StageDbMgr, fills pooled card objects through UpdateUi, then shifts the row
 * so the card at curStageIndex sits at the center. Card spacing is the prefab width plus the
 * horizontal margin, used both for that shift and for the swipe distance. Card colliders are off
 * while a swipe runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StageInfoUiListCtrl : HorizontalSwipingUiListCtrl
{
	// Inspector.
	public StageSelectUiCtrl	_stageSelectUiCtrl;
	public PrefabLoader			_stageInfoUiPl;

	// 便利変数.
	public override int _uiCount { get{ return this._stageInfoUiList.Count; } }

	// エリアで変化する.
	private int					_areaDbId;

	// ローカル変数.
	private List<GameObject>	_stageInfoUiList		= new List<GameObject>();

	// データベース情報のコレクション.
	private List<StageDbData>	_stageDbDataList		= new List<StageDbData>();


	// UiCtrl.
	public override void Init( IUiInitData initData = null )
	{
		base.Init( initData );
	}


	// UiCtrl.
	public override void Uninit()
	{
		base.Uninit();
	}


	// UiCtrl.
	public override void Reset()
	{
		base.Reset();
	}


	// 初期化.
	public void ActivateAndUpdateUi( int areaDbId, int curStageIndex )
	{
		// 注視エリアを更新する.
		this._areaDbId = areaDbId;

		// 選択しているエリアの情報を更新する.
		this.SetSelectedAreaInfoUiIndex( curStageIndex );

		// ステージのデータベース情報を取得する.
		this._stageDbDataList.Clear();
		StageDbMgr.Instance.GetStageDbDataList( this._areaDbId, this._stageDbDataList );

		// 本UIを描画する.
		this.Activate();

		// 本UIの更新.
		this.UpdateUi( this._stageDbDataList );

		// !!! 初期化時に、動作の中央をCellPrefabから取り出してワールド座標が必要. Awkeだと本UIの座値が分からない.
		// UpdateUiの後に本UIのTransformさわるのがキモ.
		Vector3	pos	= base.gameObject.transform.position;
		// Runs after UpdateUi. With a width of 400, a margin of 20 and index 2, the row x becomes
		// the center minus 840.
		pos.x			= this.adjustMoveDirCenter - ( this._stageInfoUiPl._goSize.x + this._stageInfoUiPl._horizontalMargin ) * curStageIndex;
		base.gameObject.transform.position = pos;
	}


	public void UpdateUi( List<StageDbData> stageDbDataList )
	{
		this._stageInfoUiPl.GetGoList( stageDbDataList.Count, this._stageInfoUiList );
		// Pooled objects beyond the stage count are initialized and then deactivated.
		for( int i = 0; i < this._stageInfoUiList.Count; ++i )
		{
			GameObject			go						= this._stageInfoUiList[ i ];

			// 本UIの初期化.
			StageInfoUiCtrl		stageInfoUiCtrl			= go.GetComponent<StageInfoUiCtrl>();
			stageInfoUiCtrl.Init();

			// 内部コレクションのデータと接続されたらデータを更新する.
			if( i < stageDbDataList.Count )
			{
				// ステージのデータベースを取りだす.
				StageDbData areaDbData = stageDbDataList[ i ];

				stageInfoUiCtrl.ActivateAndUpdateUi( this, i, areaDbData );
			}
			else
			{
				// 本UIの初期化.
				stageInfoUiCtrl.Deactivate();
			}
		}
	}

	protected override float GetDistBetweenUi()
	{
		return this._stageInfoUiPl._goSize.x + this._stageInfoUiPl._horizontalMargin;
	}

	public override void HandleStartHorizontalSwipingEvent()
	{
		base.HandleStartHorizontalSwipingEvent();
		// Card colliders are turned off for the swipe and turned back on when it ends.
		DragBoxColliderController( this._stageInfoUiList, false );
	}

	public override void HandleEndHorizontalSwipingEvent()
	{
		base.HandleEndHorizontalSwipingEvent();
		DragBoxColliderController( this._stageInfoUiList, true );
	}
}
