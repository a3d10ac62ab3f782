using UnityEngine;
/// <summary>
/// Tells a tap from a long press for a held card; Update must be called every frame or a long press
/// never fires.
/// </summary>
public class LongTouchCtrl
{ // class start

	CallbackType _clickCb;
	CallbackType _longPressCb;
	
	bool _isPressed;
	float _elapsedTimeFromPressed;
	bool _isLongPress;

	bool _isMoved;
	Vector2 _pressedDelta;

	public void Update()
	{ // method start
	
		if ( _isPressed )
		{ // if start

			_elapsedTimeFromPressed += Time.deltaTime;
			// Fires only after LongTouchSec of holding with no drag since the press, and only once
			// per press.
			if ( ( _elapsedTimeFromPressed >= ClientViewConst._data.LongTouchSec ) && ( !_isMoved ) )
			{ // if start

				// 一度長押しが発生したら、押されていない状態とみなす。
				_isPressed = false;
				// Stays true until the next press so that a click NGUI sends on release is
				// swallowed.
				_isLongPress = true;
				_elapsedTimeFromPressed = 0.0f;
				_longPressCb();

			} // if end

		} // if end
		
	} // method end
	
	public void Init( CallbackType clickCb, CallbackType longPressCb )
	{ // method start

		_clickCb = clickCb;
		_longPressCb = longPressCb;
		
	} // method end
	
	/// <summary>
	/// A click after a long press is dropped; a click with no long press reaches the click
	/// callback.
	/// </summary>
	public void OnClick()
	{ // method start
	
		// 長押しの時にクリックイベントが発生する場合があるため。
		if ( !_isLongPress )
		{ // if start

			_clickCb();

		} // if end
		
	} // method end
	
	/// <summary>
	/// Runs on both press and release; release clears _isPressed so Update stops counting.
	/// </summary>
	public void OnPress( bool isPressed )
	{ // OnPress

		_isMoved = false;
		_isPressed = isPressed;
		// Keeps the touch's total delta at press time so OnDrag can tell whether the finger has
		// moved since.
		_pressedDelta = UICamera.currentTouch.totalDelta;

		// 押された時にフラグを戻す。OnClickでチェックする場合があるため。
		if ( _isPressed == true )
		{ // if

			_isLongPress = false;

		} // if

		// いったん押した後に離したされた場合があるため。
		_elapsedTimeFromPressed = 0.0f;
		
	} // method
	
	public void OnDrag(
		Vector2 delta // Vector2: スクリーン上の画素単位
	)
	{ // method start

		// Any difference in absolute x or y from the press-time delta counts as movement, so even
		// a one-pixel drift cancels the long press.
		float xValueDiff = Mathf.Abs( _pressedDelta.x ) - Mathf.Abs( delta.x );
		float yValueDiff = Mathf.Abs( _pressedDelta.y ) - Mathf.Abs( delta.y );
		if ( ( xValueDiff != 0.0f ) || ( yValueDiff != 0.0f ) )
		{ // if start

			_isMoved = true;

		} // if end

	} // method end

} // class end
