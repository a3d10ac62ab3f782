/// <summary>
/// A checkbox tagged with one rarity; when OnActivate gets the new check state, it passes that
/// rarity and state to the popup's menu handler.
/// </summary>
public class SelectRarityBtCtrl : UICheckbox
{
	//===============================
	// メンバ変数
	//===============================
	/// <summary>
	/// レアリティ
	/// </summary>
	public RarityType _RarityType;
	
	public SelectCardRarityTypePopUpUiCtrl _selectCardRarityTypePopUpUiCtrl;

	//===============================
	// 関数
	//===============================
	
	private void OnActivate(bool check)
	{
		_selectCardRarityTypePopUpUiCtrl.HandleClickMenuBtEvent ( _RarityType, check );
	}
	
}
