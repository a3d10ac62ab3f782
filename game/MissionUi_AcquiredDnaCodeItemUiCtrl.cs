/*
 * Shows one acquired DNA code as its icon from the DNA code DB plus a count label. Both are hidden
 * by Activate and while the count is 0.
 */
using UnityEngine;       


public class MissionUi_AcquiredDnaCodeItemUiCtrl : UiCtrl
{
    #region publiv variables

    public UITexture _dnaCodeTx;
    public UILabel _acquiredCardCountLb;

    #endregion


    #region public functions

    public MissionUi_AcquiredDnaCodeItemUiCtrl()
        : base() { }

    public override void Activate()
    {
        base.Activate();

        NGUITools.SetActive(_dnaCodeTx.gameObject, false);
        NGUITools.SetActive(_acquiredCardCountLb.gameObject, false);
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public void UpdateUi(int dnaCodeCount, int dnaCodeDbId)
    {
        DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(dnaCodeDbId);

        // The icon is loaded whatever the count, so the DB entry must exist even for a count of 0.
        SpriteLoader.LoadSprite(_dnaCodeTx, dnaCodeDbData.iconPath);

        // A negative count matches neither branch and leaves visibility unchanged.
        if (dnaCodeCount == 0)
        {
            NGUITools.SetActive(_acquiredCardCountLb.gameObject, false);
            NGUITools.SetActive(_dnaCodeTx.gameObject, false);
        }
        else if (0 < dnaCodeCount)
        {
            _acquiredCardCountLb.text = dnaCodeCount.ToString();
            NGUITools.SetActive(_acquiredCardCountLb.gameObject, true);
            NGUITools.SetActive(_dnaCodeTx.gameObject, true);
        }
    }
    #endregion


    #region private functions

    #endregion
}
