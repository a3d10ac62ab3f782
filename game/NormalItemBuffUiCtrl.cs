/*
 * Draws a single buff entry: an item icon taken from the normal-item table, plus a count caption.
 * The icon is tinted with _notUsedColor when the count is not positive. ActivateAndUpdateUi
 * activates the entry before drawing it.
 */
using UnityEngine;

public class NormalItemBuffUiCtrl : UiCtrl
{
    public UISprite _iconSp;
    public UILabel _remainTimeLb;
    public Color _notUsedColor;

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
    }

    public void ActivateAndUpdateUi(int itemId, long count)
    {
        Activate();
        UpdateUi(itemId, count);
    }

    public virtual void UpdateUi(int itemId, long count)
    {
        NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(itemId);
        _iconSp.spriteName = normalItemDbData.iconSpName;

        // A count of 3 shows the battle_attack_count caption formatted with 3 and a white icon. A
        // count of 0 or below shows the rank_nothing caption and the unused tint.
        if (count > 0)
        {
            _remainTimeLb.text = CapDbMgr.GetCap("battle_attack_count", count);
            _iconSp.color = Color.white;
        }
        else
        {
            _remainTimeLb.text = CapDbMgr.GetCap("rank_nothing");
            _iconSp.color = _notUsedColor;
        }
    }
}
