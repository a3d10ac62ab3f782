using UnityEngine;

/// <summary>
/// スロットマシンUIで表示するUIコンポーネント
/// </summary>
[System.Serializable]
public class SlotMachUiCommonSetting {
    /** スピンボタンがドラッグだと判断する距離の閾値 */
    public float _spinBtDragDelta = 5.0f;
    /** 捕正開始までの待ち時間 */
    public float _reelCorrectionDelay = 1.0f;
}
