/*
 * Fills a fixed row of icon sprites from a list of item ids, skipping -1 entries and hiding unused
 * icons.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuffItemIconsUiCtrl : UiCtrl
{
	public List<UISprite> _iconSps;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

        
	}
    
	public void ActivateAndUpdateUi(List<int> activityNormalItems)
	{
		Activate();
		UpdateUi(activityNormalItems);
	}

	public override void Activate()
	{
		base.Activate();
	}

	public void UpdateUi(List<int> activityNormalItems)
	{
	    // i counts shown icons, so valid items pack to the left: [5, -1, 7] with four icons shows
	    // 5 and 7 and hides the last two.
	    var i = 0;
        foreach (var activityNormalItem in activityNormalItems)
        {
            if (activityNormalItem != -1)
            {
                _iconSps[i].gameObject.SetActive(true);
                var normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(activityNormalItem);
                _iconSps[i].spriteName = normalItemDbData.iconSpName;
                i++;
            }
        }
	    for ( ; i < _iconSps.Count ; i++ )
	    {
            _iconSps[i].gameObject.SetActive(false);
	    }
	}
}
