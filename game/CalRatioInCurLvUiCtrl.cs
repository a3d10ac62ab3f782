/*
 * Shows the chosen card's cal ratio as a percent label and a slider. UpdateAndActivate activates,
 * stores the card, then redraws, while UpdateData only stores the card, so UpdateUi must run after
 * it before the screen changes.
 */
using UnityEngine;

public class CalRatioInCurLvUiCtrl : UiCtrl
{
	public GameObject _calRatioLb;
	public GameObject _calRatioSl;

	private KaizinCardDataCv _kaizinCardDataCv;
	
	public void UpdateAndActivate(KaizinCardDataCv kaizinCardDataCv)
	{
		Activate();
		UpdateData(kaizinCardDataCv);
		UpdateUi();
	}
	
	/// <summary>
	/// Updates the data.
	/// </summary>
	/// <param name='kaizinCardDataCv'>
	/// Kaizin card data cv.
	/// </param>
	public void UpdateData(KaizinCardDataCv kaizinCardDataCv)
	{
		_kaizinCardDataCv = kaizinCardDataCv;
	}

	/// <summary>
	/// 表示を更新
	/// </summary>
	public void UpdateUi()
	{
		string calRatioStr = string.Empty;
		float calRatioSli = 0f;
		
		// With no card, the label shows the percent caption for 0 and the slider is emptied, so a
		// cleared selection leaves no stale values.
		if (_kaizinCardDataCv != null)
		{
			calRatioStr = CapDbMgr.GetCap("percent", _kaizinCardDataCv.GetCalRatioPercent());
			calRatioSli = _kaizinCardDataCv.GetCalRatioInCurLv();
		}
		else
		{
			calRatioStr = CapDbMgr.GetCap("percent", 0);
			calRatioSli = 0f;
		}
		
		_calRatioLb.GetComponent<UILabel>().text = calRatioStr;
		_calRatioSl.GetComponent<UISlider>().sliderValue = calRatioSli;
	}
}
