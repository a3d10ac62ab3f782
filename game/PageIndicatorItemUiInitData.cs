/// <summary>
/// ページインジケーターアイテムUiの初期化データ
/// </summary>
public class PageIndicatorItemUiInitData : IUiInitData
{
	//============================================================
	// コンストラク
	//============================================================
	public PageIndicatorItemUiInitData(PageIndicatorTargetUiCtrl pageIndicatorTargetUiCtrl)
	{
		// PageIndicatorUiCtrl.Init casts its init data to this type and keeps this target, reading
		// its GetSelectedIndex after each indicator move end event.
		_pageIndicatorTargetUiCtrl = pageIndicatorTargetUiCtrl;
	}


	//============================================================
	// プロパティ
	//============================================================
	public PageIndicatorTargetUiCtrl _pageIndicatorTargetUiCtrl { get; private set; }
}
