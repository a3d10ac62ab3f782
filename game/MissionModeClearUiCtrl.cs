/*
 * Shows one sprite per mission mode and marks which levels are cleared. ActivateAndUpdateUi
 * activates the panel, then enables every sprite. Sprites at or below the cleared level are
 * brightened and the rest are dimmed.
 */
using UnityEngine;

public class MissionModeClearUiCtrl : UiCtrl
{
    public GameObject[] _missionModeSpList;

    public void Init (MissionListItemUiCtrl owner)
    {

    }

    public void ActivateAndUpdateUi (int clearedMissionLv, int missionId)
    {
        // 有効化
        this.Activate ();
        // 更新
        this.UpdateUi (clearedMissionLv);
    }

    public void UpdateUi (int clearedMissionLv)
    {
        ///<summary>
        /// ミッションクリア済みレベルの更新
        ///</summary>
        for (int i = 0; i < this._missionModeSpList.Length; i++) {
            NGUITools.SetActive (this._missionModeSpList [i], true);
            ///<summary>
            /// クリア済み状態: 明
            ///</summary>
            if (i <= clearedMissionLv) {
                this._missionModeSpList [i].GetComponent<UISprite> ().color = new Color (1.0f, 1.0f, 1.0f);
            } else {
                this._missionModeSpList [i].GetComponent<UISprite> ().color = new Color (0.3f, 0.3f, 0.3f);                
            }
        }
    }

    public void HandleClickMissionModeSelectionUi (int index)
    {
    }
}
