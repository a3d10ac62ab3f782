/*
 * Rotates a live event banner. Each UpdateUi call shows the next event in the given list and loads
 * its country-specific banner, and a click opens that event's web page. A slide button toggles a
 * position tween, whose finish callback plays the scale tween in the same direction.
 */
using System.Collections.Generic;

public class LiveEventNotificationIconUiCtrl : UiCtrl 
{
    public UITexture        _eventBannerTx;
    private LiveEventCvData _liveEventCvData;
	
	public TweenPosition	_LiveEventTweenPos;
	public TweenScale		_LiveEventTweenSclSlideBt;

	public bool				_LiveEventEnable	= true;

   /// <summary>
   /// Static, so the rotation position is shared by all instances and kept between calls.
   /// </summary>
   private static int		_targetIndex		= 0;
   public void UpdateUi( List<LiveEventCvData> liveEventCvDataList )
    {
		int		enableListCount	= liveEventCvDataList.Count;
       
		// Wraps only when past the end: count 3 with index 3 gives 0, and count 2 with index 5
		// gives 1. An empty list divides by zero here.
		if ( enableListCount <= _targetIndex ) {
			_targetIndex	 	%= enableListCount;
		}
		
	  	_liveEventCvData		= liveEventCvDataList[_targetIndex];
	 	_targetIndex++;
    
		LiveEventDbData	liveEventDbData	= LiveEventDbMgr.Instance.GetLiveEventDbData( _liveEventCvData._eventId );
		// The banner path is the database path with the country's resource postfix appended.
		string	bannerIconPath	= string.Format( "{0}{1}", liveEventDbData.bannerIconPath, ResPostFixDbMgr.GetPostFix( ClientViewConst._setupData._country ) );
        SpriteLoader.LoadSprite(_eventBannerTx, bannerIconPath);
    }

    void OnClick()
    {
        // Uses the event shown by the last UpdateUi; before any update the field is null.
        GameWebLauncher.Instance.OpenWeb(_liveEventCvData._webUri, false);
    }

	void HandleClickLiveEventSlideBt()
	{
		_LiveEventEnable = !_LiveEventEnable;
		_LiveEventTweenPos.Play( _LiveEventEnable );		
	}

	void CallLiveEventSlideFinished()
	{
		_LiveEventTweenSclSlideBt.Play( _LiveEventEnable );
	}
}
