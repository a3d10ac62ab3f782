/*
 * Keeps the selected index of a horizontal row of UIs and moves the row's x position; items of
 * type HorizontalSwipingUiCtrl call in on drags and swipes. Subclasses give the item count and the
 * spacing used for snap targets, and can hook the start and end of a swipe.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 横スワイプで切り替わるUiのコントローラー
/// </summary>
public abstract class HorizontalSwipingUiListCtrl : UiCtrl
{
	//============================================================
	// メンバ定数
	//============================================================
	// 微調整値
	public float adjustMoveDirLeft; //間隔の調整
	public float adjustMoveDirCenter; //間隔の調整
	public float adjustMoveDirRight; //間隔の調整


	//============================================================
	// プロパティ
	//============================================================
	public int _selectedAreaInfoUiIndex { get; private set; }
	public abstract int _uiCount { get; }


	//============================================================
	// インスタンス初期化・破棄
	//============================================================
	public override void Reset()
	{
		base.Reset();

		// プロパティ初期化
		_selectedAreaInfoUiIndex = 0;
	}


	//============================================================
	// タッチイベント処理
	//============================================================
	public void UpdateUiPos(Vector2 delta)
	{
		// Using Vector3 keeps the row's z as it is, and delta.y is dropped.
		Vector3 pos = gameObject.transform.position; // 例外的にVector3として扱う
		pos.x += delta.x;
		gameObject.transform.position = pos;
	}


	public Vector2 GetAreaInfoUiTargetPos(MoveDir dir)
	{
		Vector2 areaInfoUiTargetPos = Vector2.zero;

		float distBetweenUi = GetDistBetweenUi();
		if(dir == MoveDir.Left)
		{
			// Example: with a spacing of 600 and adjustMoveDirLeft of 5, the Left target is (-595,
			// 0); Center is only the center adjustment, and InvalidDir returns (0, 0).
			areaInfoUiTargetPos = new Vector2(-distBetweenUi + adjustMoveDirLeft, 0);
		}
		else if(dir == MoveDir.Center)
		{
			areaInfoUiTargetPos = new Vector2(adjustMoveDirCenter, 0);
		}
		else if(dir == MoveDir.Right)
		{
			areaInfoUiTargetPos = new Vector2(+distBetweenUi + adjustMoveDirRight, 0);
		}

		return areaInfoUiTargetPos;
	}


	protected abstract float GetDistBetweenUi();


	public void HandleSwipeRightToLeft()
	{
		// The index is clamped to the range 0 to _uiCount - 1, so extra swipes at either end keep
		// the end index.
		_selectedAreaInfoUiIndex++;

		if(_selectedAreaInfoUiIndex > _uiCount - 1)
		{
			_selectedAreaInfoUiIndex = _uiCount - 1;
		}
	}


	public void HandleSwipeLeftToRight()
	{
		_selectedAreaInfoUiIndex--;

		if(_selectedAreaInfoUiIndex < 0)
		{
			_selectedAreaInfoUiIndex = 0;
		}
	}


	protected void SetSelectedAreaInfoUiIndex(int selectedAreaInfoUiIndex)
	{
		_selectedAreaInfoUiIndex = selectedAreaInfoUiIndex;
	}


	//============================================================
	// スワイプ処理
	//============================================================
	public virtual void HandleStartHorizontalSwipingEvent()
	{
	}


	public virtual void HandleEndHorizontalSwipingEvent()
	{
	}


	//============================================================
	// BoxCollider制御
	//============================================================
	protected void DragBoxColliderController(List<GameObject> objList, bool enable)
	{
		foreach(GameObject go in objList)
		{
			// Each object in the list needs a BoxCollider, since the result of GetComponent is
			// used directly.
			go.GetComponent<BoxCollider>().enabled = enable;
		}
	}
}
