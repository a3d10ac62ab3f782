/// <summary>
/// Shows one DNA code tile. ActivateAndUpdateUi stores the view data, activates the control, and
/// calls UpdateUi, which looks up the code's database entry to load its icon and fill the code and
/// trap counters. A code count of zero or less tints the icon, both counters and the trap icon with
/// the configured icon color; any other count draws them plain white. Clicking sends the stored
/// data in a click event and plays a select sound.
/// </summary>
public class DnaCodeContentsUiCtrl : UiCtrl
{
	public UITexture _DnaCodeIconTx;
	public SfxDigitBoard _DanCountSdb;
	public SfxDigitBoard _TrapCountSdb;
	public UISprite _trapIconSp;

	private DnaCodeCvData _dnaCodeCvData;

	public void ActivateAndUpdateUi(DnaCodeCvData dnaCodeCvData)
	{
		// Kept for OnClick, which sends the data last passed here, not data given to a later
		// direct UpdateUi call.
		_dnaCodeCvData = dnaCodeCvData;
		
		Activate ();
		UpdateUi (_dnaCodeCvData);
	}
	
	public void UpdateUi(DnaCodeCvData dnaCodeCvData)
	{
		DnaCodeDbData dnaCodeDbData
			 = DnaCodeDbMgr.Instance.GetDnaCodeDbData (dnaCodeCvData._dnaCodeDbId);

	    if (dnaCodeCvData._dnaCodeCount <= 0)
	    {
	        UnityEngine.Color alphaColor
	            = ClientViewConst._colorSetting._dnaCodeIconColor;

	        SpriteLoader.LoadSprite(_DnaCodeIconTx, dnaCodeDbData.iconPath, alphaColor);

	        _DanCountSdb.color = new UnityEngine.Color(alphaColor.r, alphaColor.g, alphaColor.b, alphaColor.a);
	        _TrapCountSdb.color = new UnityEngine.Color(alphaColor.r, alphaColor.g, alphaColor.b, alphaColor.a);
	        _trapIconSp.color = new UnityEngine.Color(alphaColor.r, alphaColor.g, alphaColor.b, alphaColor.a);
	    }
	    else
	    {
		    SpriteLoader.LoadSprite(_DnaCodeIconTx, dnaCodeDbData.iconPath);

	        _DanCountSdb.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
	        _TrapCountSdb.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
	        _trapIconSp.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
	    }

		_DanCountSdb.SetNumber (dnaCodeCvData._dnaCodeCount);
		_TrapCountSdb.SetNumber (dnaCodeCvData._trapCount);
	}

	public void OnClick()
	{
		CvEventMgr.SendClickDnaCodeEvent(new CvEventMgr.ClickDnaCodeEventArgs(_dnaCodeCvData));
		ClientViewConst._soundMgrCtrl.OneShotPlay ("dna_select");
	}
}
