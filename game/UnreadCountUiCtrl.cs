using UnityEngine;

/// <summary>
/// Badge that is hidden entirely when the count is zero or negative.
/// </summary>
public class UnreadCountUiCtrl : UiCtrl
{
	public UILabel _UnreadCountLb;
	public UISprite _UnreadCountBgSp;

	public void UpdateUi (int count)
	{
		if (count > 0) {
			NGUITools.SetActive (_UnreadCountBgSp.gameObject, true);
			NGUITools.SetActive (_UnreadCountLb.gameObject, true);
			
			_UnreadCountLb.text = count.ToString();
		} else {
			NGUITools.SetActive (_UnreadCountBgSp.gameObject, false);
			NGUITools.SetActive (_UnreadCountLb.gameObject, false);
		}
	}
}
