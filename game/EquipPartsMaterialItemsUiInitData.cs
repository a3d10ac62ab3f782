/// <summary>
/// ドリンク&DNAコード情報画面のデータ定義用クラス.
/// </summary>
public class EquipPartsMaterialItemsUiInitData : IUiInitData
{
    /// <summary>
    /// Owner screen that the toggle handlers ask to refresh after each change.
    /// </summary>
    public KaizinCardEquipPartsUiCtrl _ownedUiCtrl;

    public EquipPartsMaterialItemsUiInitData(KaizinCardEquipPartsUiCtrl kaizinCardEquipPartsUiCtrl )
    {
        _ownedUiCtrl = kaizinCardEquipPartsUiCtrl;
    }
}
