/*
 * Keeps a reference to the raid scene controller and defines two public tab-button click handlers
 * with empty bodies.
 */
using UnityEngine;

public class RaidSceneUiTabBtListCtrl : UiCtrl
{
    public RaidSceneUiCtrl _RaidSceneUiCtrl;

    /// <summary>
    /// レイドタブBtが押された.
    /// </summary>
    public void HandleClickRaidBt()
    {
    }

    /// <summary>
    /// 現在進行中タブBtが押された.
    /// </summary>
    public void HandleClickOwnedRaidBt()
    {
    }
}
