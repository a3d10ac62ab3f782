/*
 * Displays one DNA code slot: its icon and count when at least one is owned, nothing otherwise.
 * The stored data is what KaizinDnaCodeListUiCtrl returns for a checked slot, and SetCheck drives
 * the same UICheckbox that the list reads.
 */
using UnityEngine;

public class KaizinDnaCodeUiCtrl : UiCtrl
{
    // Inspector向け.
    public UITexture _kaizinDnaCodeIconTx;
    public SfxDigitBoard _CountSdb;

    #region Properties
    public DnaCodeCvData _dnaCodeCvData { get; private set; }

    #endregion

    public void ActivateAndUpdateUi(DnaCodeCvData dnaCodeCvData)
    {
        _dnaCodeCvData = dnaCodeCvData;
        Activate();
        UpdateUi(dnaCodeCvData);
    }

    public void UpdateUi(DnaCodeCvData dnaCodeCvData)
    {
        // The database entry is fetched even when the count is 0 and its icon goes unused.
        var data = DnaCodeDbMgr.Instance.GetDnaCodeDbData(dnaCodeCvData._dnaCodeDbId);
        // A count of 0 or below hides both the icon and the number.
        if (dnaCodeCvData._dnaCodeCount > 0)
        {
            NGUITools.SetActive(_kaizinDnaCodeIconTx.gameObject, true);
            SpriteLoader.LoadSprite(_kaizinDnaCodeIconTx, data.iconPath);

            NGUITools.SetActive(_CountSdb.gameObject, true);
            _CountSdb.SetNumber(dnaCodeCvData._dnaCodeCount);
        }
        else
        {
            NGUITools.SetActive(_kaizinDnaCodeIconTx.gameObject, false);
            NGUITools.SetActive(_CountSdb.gameObject, false);
        }
    }

    //---------------------------------------------------------------------
    // Publicメソッド.
    //---------------------------------------------------------------------
    public void SetCheck(bool isChecked)
    {
        gameObject.GetComponent<UICheckbox>().isChecked = isChecked;
    }

    private void OnClick()
    {
        // The click event is sent with null and carries no code data.
        CvEventMgr.SendClickKaizinDnaCodeBtEvent(null);
    }
}
