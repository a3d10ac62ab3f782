/// <summary>
/// Help button on the PvP scene that opens a page chosen by the scene's current menu page. The
/// ranking page uses _helpWebPageIdForRankingBattle, and every other page uses the base
/// _helpWebPageId. Init needs a PvpUiHelpWebPageBtInitData carrying the scene, as
/// PvpSceneUiCtrl.Init passes.
/// </summary>
public class PvpUiHelpWebPageBtCtrl : WebPageBtCtrl
{
	private PvpUiHelpWebPageBtInitData _initData;

	public int _helpWebPageIdForRankingBattle = -1;

	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);

		_initData = initData as PvpUiHelpWebPageBtInitData;
	}
	
	private void OnClick ()
	{
		UiId uiId = _initData._pvpSceneUiCtrl.GetCurPvpPageUiId ();
		switch (uiId)
		{
			case UiId.Pvp_RankingMyPageUi:
				OpenWebPage(_helpWebPageIdForRankingBattle);
				break;
			default:
				OpenWebPage(_helpWebPageId);
				break;
		}
	}
}

public class PvpUiHelpWebPageBtInitData : IUiInitData
{
	public PvpUiHelpWebPageBtInitData (PvpSceneUiCtrl pvpSceneUiCtrl)
	{
		_pvpSceneUiCtrl = pvpSceneUiCtrl;
	}
	
	public PvpSceneUiCtrl _pvpSceneUiCtrl;
}
