/// <summary>
/// パーツカードの素材選択画面用UIのデータ
/// </summary>
public class EquipPartsCardSelectUiData : IUiData
{
    /// <summary>
    /// Owner screen the select list returns to.
    /// </summary>
    public KaizinCardEquipPartsSceneUiCtrl _ownedUiCtrl;
    /// <summary>
    /// Compared with each card's category to grey out cards.
    /// </summary>
    public int _equipCateDbId;		//表示する装備と同じカテゴリのDbId

    public EquipPartsCardSelectUiData( KaizinCardEquipPartsSceneUiCtrl ownedUiCtrl, int equipCateDbId )
    {
        _ownedUiCtrl = ownedUiCtrl;
        _equipCateDbId = equipCateDbId;
    }
}
