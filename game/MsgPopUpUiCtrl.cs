/*
 * General message popup with zero, one or two buttons, set up the same way as the login popup. A
 * CloseByTime popup also closes itself after a configured display time, counted per tick from
 * activation. Every close runs the data's callback first. Escape closes it only when the web view
 * is not loaded and the data allows escape.
 */
using UnityEngine;

public class MsgPopUpUiCtrl : PopUpUiCtrl
{
    public UILabel _msgLb;
    public MsgBtCtrl _confirmBtCtrl;
    public MsgBtCtrl _confirmAndCancelBtCtrl;
    
    private MsgPopUpUiData _uiData;
    
    private float _elpasedTimeFromActive;

    public BoxCollider _collider;
    
    #region Unity Event
    
    void Awake()
    {
        AwakeUi(UiId.PopUpUi_Msg);
    }

	protected override void UpdateUiPerTick()
    {
    	base.UpdateUiPerTick();

		if (IsActive() == true && _uiData != null)
		{
			if (_uiData._msgPopUpUiType == MsgPopUpUiType.CloseByTime)
			{
				// Example: a display time of 2 seconds at 60 frames per second closes after about
				// 120 ticks, and the counter then goes back to 0.
				_elpasedTimeFromActive += Time.deltaTime;
				
				if (_elpasedTimeFromActive >= ClientViewConst._setting._displayTimeForMsgPopUpUi)
				{
                	Deactivate();
                	_elpasedTimeFromActive = 0;
				}
			}
		}
    }
    #endregion Unity Event
    

    #region ActivateAndUpdateUi & Deactivate & Reset

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as MsgPopUpUiData;

        _msgLb.text = _uiData._msg;

        _confirmBtCtrl.Deactivate();
        _confirmAndCancelBtCtrl.Deactivate();

        int btCount = _uiData._btInitDataList.Count;
        // With 0 buttons both groups stay hidden and the background tap in OnClick closes the
        // popup; 3 or more also shows none.
        switch (btCount)
        {
            case 1:
                _confirmBtCtrl.UpdateAndActivate(_uiData._btInitDataList, new CallbackType(Bt_ClickCb));
                break;

            case 2:
                _confirmAndCancelBtCtrl.UpdateAndActivate(_uiData._btInitDataList, new CallbackType(Bt_ClickCb));
                break;
        }

		// Reset
        if (_uiData._msgPopUpUiType == MsgPopUpUiType.CloseByTime)
        {
        	// Restarts the timer on each activation so a reused popup gets its full display time.
        	_elpasedTimeFromActive = 0;
        }

		// 라벨을 Ui 앞에 나타낸다.
        var labelPos = base.transform.localPosition;
        labelPos.z -= 450;		// Scene Active의 TweenPosition 관련 Z 조정(최상단으로 올라가는 시간이 일치 하기 위함)
	
		// An optional extra forward offset on top of the fixed 450.
		if (_uiData._additionalZ != 0)
		{
			labelPos.z -= _uiData._additionalZ;		// 다른 Ui 보다 상위로 올리기 위함
		}
		
		base.transform.localPosition = new Vector3(labelPos.x, labelPos.y, labelPos.z);
    }

    public override void Deactivate()
    {
        if (_uiData != null)
        {
            if (_uiData._cb != null)
            {
                _uiData._cb();
            }
        }

        base.Deactivate();
    }
    
    public override void Reset()
    {
        base.Reset();
        
        // Reset also clears the timer, so a reset popup starts counting from zero.
        _elpasedTimeFromActive = 0;
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        
        // Escape does nothing while the web view is loaded, or when the data disables it.
        if (!GameWebLauncher.Instance.isWebLoaded)
        {
            if (!_uiData._disableEscapeKey)
            {
                Deactivate();
            }
        }
    }

    #endregion ActivateAndUpdateUi & Deactivate & Reset
    
    
    #region ClickBt CallBack

    private void Bt_ClickCb()
    {
        Deactivate();
    }

	// Collider 를 Bt보다 뒤에 위치하도록 하여 버튼이 없는 상황에서 터치시 MsgPopUpUi 종료
    void OnClick()
    {
        int btCount = _uiData._btInitDataList.Count;
        
        if (btCount == 0)
        {
            if (IsPossibleToClick())
            {
                Deactivate();
            }
        }
    }

    #endregion ClickBt CallBack
}
