/*
 * Defines a selectable mode entry whose UISprite serves as its selection highlight. Init stores
 * the owner and index and hides the highlight, and Select and Unselect toggle it. OnClick passes
 * the stored index to the owner, so Init must run first.
 */
using UnityEngine;

public class MissionModeSelectionUiCtrl : UiCtrl
{
    private MissionModeClearUiCtrl _missionModeClearUiCtrl;
    public int _index;

    public void Init (MissionModeClearUiCtrl owner, int index)
    {
        _missionModeClearUiCtrl = owner;
        this._index = index;
        // 未選択イメージ表示に変更
        this.GetComponent<UISprite> ().enabled = false;
    }

    public void Select ()
    {

        // 選択イメージ表示に変更
        this.GetComponent<UISprite> ().enabled = true;
    }

    public void Unselect ()
    {
        // 未選択イメージ表示に変更
        this.GetComponent<UISprite> ().enabled = false;
    }

    public void OnClick ()
    {
        this._missionModeClearUiCtrl.HandleClickMissionModeSelectionUi (this._index);
    }
}
