/// <summary>
/// Shows two kaizin type icons. The leader's is always looked up and set. The current period buff's
/// is set only when that type is valid; otherwise the buff sprite keeps whatever name it already
/// had. A click queues the kaizin type buff popup.
/// </summary>
public class KaizinTypeBuffUiCtrl : UiCtrl 
{
	public UISprite	_LeaderKaizinType;
	public UISprite	_PeriodBuffKaizinType;

	public void ActivateAndUpdateUi()
	{
		Activate ();
		UpdateUi();
	}
	
	public void UpdateUi() 
	{
		KaizinType	leaderKaizinType	= ClCvCommonInterface.Instance._clCtrl.GetLeaderKaizinType();
		KaizinTypeDataDb	kaizinTypeDataDb	= KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb( leaderKaizinType );
		_LeaderKaizinType.spriteName	= kaizinTypeDataDb.imageSpName;

		KaizinType curBuffKaizinType	= ClCvCommonInterface.Instance._clCtrl.GetCurPeriodBuffKaizinType();
		if( curBuffKaizinType != KaizinType.InvalidType )
		{ 
			KaizinTypeDataDb curBuffKaizinTypeDataDb	= 
				KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb( curBuffKaizinType );
			_PeriodBuffKaizinType.spriteName	= curBuffKaizinTypeDataDb.imageSpName;
		}
	}

	protected void OnClick()
	{
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(new KaizinTypeBuffPopUpUiData(), null));
	}
}
