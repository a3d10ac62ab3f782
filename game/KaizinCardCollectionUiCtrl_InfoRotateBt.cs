/*
 * Button that advances the owning collection view's kaizin-type rotation when clicked; the owner
 * reference is set by that view's Init.
 */
using UnityEngine;

public class KaizinCardCollectionUiCtrl_InfoRotateBt : UiCtrl
{
    //----------------------------------------------------
    // MEMBER VARIABLES
    //----------------------------------------------------

    /// <summary>
    /// このオブジェクトを持つアイテムのKaizinCardCollectionUiCtrl_ByKaizinTypeのCtrl
    /// </summary>
    public KaizinCardCollectionUiCtrl_ByKaizinType _ownerUiCtrl;

    public UILabel _kaizinTypeLb;

    //----------------------------------------------------
    // METHOD
    //----------------------------------------------------


    //-----------------------
    // ボタンをクリックした
    //-----------------------
    private void OnClick()
    {
        // Unity's object check treats a destroyed owner as absent as well, so the click is then
        // ignored.
        if (_ownerUiCtrl)
        {
            _ownerUiCtrl.HandleClickInfoRotatorBt();
        }
    }


}
