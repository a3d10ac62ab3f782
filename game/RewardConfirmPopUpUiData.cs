/// <summary>
/// 報酬獲得確認UIのデータ
/// </summary>
public class RewardConfirmPopUpUiData : PopUpUiData {
    public RewardConfirmPopUpType _popUiType { get; private set; }
    public Entity.RewardQuantity _rwQuantity { get; private set; }

    /**
     * コンストラクタ
     * @param   popUiType       ポップアップの種類
     * @param   rwQuantity      獲得報酬
     * @param   isCloseAfterDelayTime 後から閉じられるか
    */
    public RewardConfirmPopUpUiData(RewardConfirmPopUpType popUiType, Entity.RewardQuantity rwQuantity, bool isCloseAfterDelayTime) :
        base(UiId.PopUpUi_RewardConfirmUi, isCloseAfterDelayTime)
    {
        // The setters are private, so the type and reward are fixed once the data is constructed.
        _popUiType = popUiType;
        _rwQuantity = rwQuantity;
    }
}
