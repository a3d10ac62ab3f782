/*
 * Connecting indicator that spins a texture every tick and is reference-counted. Each
 * ActivateAndUpdateUi adds one to _activateCount and each Deactivate subtracts one, hiding the
 * indicator only when the count reaches zero. Reset clears the count, and activation pushes the
 * object to z -1000.
 */
using UnityEngine;

public class ConnectingUiCtrl : UiCtrl
{
    /// <summary>
    /// 回転対象オブジェクト
    /// </summary>
    public GameObject _binggulTx;

    /// <summary>
    /// オブジェクト起動カウント
    /// </summary>
    private int _activateCount;

    /// <summary>
    /// 回転速度
    /// </summary>
    public float _speed = 1;


    #region Unity callback method
    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_ConnectingUi);
    }
    #endregion


    #region Base method

    /// <summary>
    /// Update per tick
    /// </summary>
    protected override void UpdateUiPerTick()
    {
        base.UpdateUiPerTick();

        // Turns _speed degrees per second around the forward axis; with the default of 1, it turns
        // one degree per second.
        _binggulTx.transform.Rotate(Vector3.forward, _speed * Time.deltaTime);
    }

    #endregion

	#region Public method
    /// <summary>
    /// オブジェクトをアクティブ化して、UI内容を更新する
    /// </summary>
    public void ActivateAndUpdateUi()
    {
        _activateCount++;

        Activate();

        //最前面にするため
        Vector3 localPosition = transform.localPosition;
        localPosition.z = -1000;
        transform.localPosition = new Vector3(localPosition.x, localPosition.y, localPosition.z);
    }


    /// <summary>
    /// 画面非表示
    /// </summary>
    public override void Deactivate()
    {
        _activateCount--;

        // Guards against more Deactivate calls than activations. For example, two activations then
        // three deactivations leave the count at 0 rather than -1, so one later activation is
        // still closed by one Deactivate.
        if (_activateCount < 0)
        {
            _activateCount = 0;
        }

        if (_activateCount == 0)
        {
            base.Deactivate();
        }
    }

    /// <summary>
    /// Reset状態にする
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        _activateCount = 0;
    }

    /**
     * 個別実機テスト用処理
     */
    protected override void InitForTest()
    {
        Init(null);
        ActivateAndUpdateUi();
    }

    #endregion
}
