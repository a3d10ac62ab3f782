/*
 * Makes one item of a horizontally swiped row turn touches into moves of the whole row through
 * HorizontalSwipingUiListCtrl. While no move is running, dragging shifts the row with the finger.
 * On release, the drag distance picks a swipe to the neighbouring item, a snap back to the center,
 * or a plain tap. Any _moveDir other than InvalidDir makes UpdateUiPerTick move the row each tick
 * until this item reaches the list's target, then clear _moveDir and send the move end events.
 * Subclasses supply HandleClick and must set _uiIndex.
 */
using UnityEngine;

/// <summary>
/// スワイプで左右に切り替わる
/// フレームの上にあるのでこれだけだとタッチ処理を捌けきれない
/// </summary>
public abstract class HorizontalSwipingUiCtrl : UiCtrl
{
	//============================================================
	// メンバ定数
	//============================================================
	protected HorizontalSwipingUiListCtrl _horizontalSwipingUiListCtrl;


	//============================================================
	// プロパティ
	//============================================================
	private MoveDir _moveDir;


	//============================================================
	// プロパティ
	//============================================================
	public int _uiIndex { get; protected set; }


	//============================================================
	// インスタンス初期化・破棄
	//============================================================
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}


	protected override void UpdateUiPerTick()
	{
		if(_moveDir != MoveDir.InvalidDir)
		{
			// 今の位置より左右どちらかにステージインフォUi1つ分離れた位置を取得する
			Vector2 infoTargetPos = _horizontalSwipingUiListCtrl.GetAreaInfoUiTargetPos(_moveDir);

			// ターゲット位置とUi位置の差
			Vector2 uiPos = gameObject.transform.position;
			// The target is an absolute x from GetAreaInfoUiTargetPos and is compared with this
			// item's world x, so the whole row moves until this item sits there.
			float diff = infoTargetPos.x - uiPos.x;

			// 移動速度
			float scrollSpeedPerSec = ClientViewConst._setting._missionSelectSwipeSpeed;

			// 移動距離の指定
			float moveDist = scrollSpeedPerSec * Time.deltaTime;
			// Example: with diff 100, a speed of 500 and a 0.1 second tick, moveDist is 50 and the
			// row moves 50; on the next tick diff is 50, which is not above 50, so the last step
			// is exactly 50 and the swipe ends.
			if(Mathf.Abs(diff) <= moveDist)
			{
				moveDist = Mathf.Abs(diff);

				// スワイプ終了
				_moveDir = MoveDir.InvalidDir;

				// メッセージ送信
				CvEventMgr.SendPageIndicatorUiMoveEndEvent(null);
				CvEventMgr.SendStageInfoUiMoveEndEvent(null);
				_horizontalSwipingUiListCtrl.HandleEndHorizontalSwipingEvent();
			}

			// ステージインフォUiリストを移動
			if(diff > 0)
			{
				_horizontalSwipingUiListCtrl.UpdateUiPos(new Vector2(moveDist, 0));
			}
			else
			{
				_horizontalSwipingUiListCtrl.UpdateUiPos(new Vector2(-moveDist, 0));
			}
		}
	}


	public override void Reset()
	{
		base.Reset();

		// プロパティ初期化
		_moveDir = MoveDir.InvalidDir;
	}


	public void UpdateUiPos(Vector2 delta)
	{
		// Going through Vector2 keeps x and y but writes z back as 0.
		Vector2 pos = gameObject.transform.position;
		pos.x += delta.x;
		gameObject.transform.position = pos;
	}


	public void HandleSwipeRightToLeft()
	{
		_moveDir = MoveDir.Left;
		_horizontalSwipingUiListCtrl.HandleSwipeRightToLeft();
		_horizontalSwipingUiListCtrl.HandleStartHorizontalSwipingEvent();
	}


	public void HandleSwipeLeftToRight()
	{
		_moveDir = MoveDir.Right;
		_horizontalSwipingUiListCtrl.HandleSwipeLeftToRight();
		_horizontalSwipingUiListCtrl.HandleStartHorizontalSwipingEvent();
	}


	public void HandleSwipeCancel()
	{
		_moveDir = MoveDir.Center;
	}


	public void OnClick()
	{
		if(_moveDir == MoveDir.InvalidDir)
		{
			HandleClick();
		}
	}


	public abstract void HandleClick();


	protected virtual void OnDrag(Vector2 delta)
	{
		if(_moveDir != MoveDir.InvalidDir)
		{
			return;
		}

		_horizontalSwipingUiListCtrl.UpdateUiPos(delta);
	}


	protected virtual void OnPress(bool isDown)
	{
		if(isDown == false)
		{
			if(Mathf.Abs(UICamera.currentTouch.totalDelta.x) >= ClientViewConst._setting._missionSelectSwipeDist)
			{
				bool rightToLeft = CanSwipeRightToLeft();
				bool leftToRight = CanSwipeLeftToRight();

				if(UICamera.currentTouch.totalDelta.x < 0 && rightToLeft == true)
				{
					HandleSwipeRightToLeft();
				}
				else if(UICamera.currentTouch.totalDelta.x > 0 && leftToRight == true)
				{
					HandleSwipeLeftToRight();
				}
				else
				{
					HandleSwipeCancel();
				}
			}
			else if(Mathf.Abs(UICamera.currentTouch.totalDelta.x) <= ClientViewConst._setting._missionSelectSwipeIgnoreDist)
			{
				_moveDir = MoveDir.InvalidDir;
			}
			else
			{
				HandleSwipeCancel();
			}
		}
	}


	private bool CanSwipeLeftToRight()
	{
		return _uiIndex > 0;
	}


	private bool CanSwipeRightToLeft()
	{
		return _uiIndex < _horizontalSwipingUiListCtrl._uiCount - 1;
	}
}
