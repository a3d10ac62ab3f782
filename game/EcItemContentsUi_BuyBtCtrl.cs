using UnityEngine;

/// <summary>
/// Forwards clicks to the owning row; the link is set at runtime because the row is spawned from a
/// prefab.
/// </summary>
public class EcItemContentsUi_BuyBtCtrl : UiCtrl {

    //----- 필드 -----//
    public EcItemContentsUiCtrl _ecItemContentsUiCtrl; // EcItemContentsUiCtrl에서 (동적으로) 생성되기 때문에 프리팹 스스로 Inspector에서 연결할 수 없어 가지 못함.

    //----- 메서드 -----//
    void OnClick()
    {
        _ecItemContentsUiCtrl.HandleClickBuyBt();
    }
}
