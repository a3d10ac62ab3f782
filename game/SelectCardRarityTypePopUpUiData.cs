/*
 * Carries the convenience mode, which picks the saved rarity selection the popup loads and saves,
 * and the callback run after OK has saved. It passes false for the base delay-close flag.
 */
using static Entity;
/// <summary>
/// カードレアリティ選択ポップアップUIデータクラス
/// </summary>
public class SelectCardRarityTypePopUpUiData : PopUpUiData
{
	/**
     * コンストラクタ
     * @param	userConvenienceMode		ユーザの利便化モード
	 * @param	selectCardRarityTypeOkCallback	カード選択確定時コールバック
     */
	public SelectCardRarityTypePopUpUiData( UserConvenienceMode userConvenienceMode, CallbackType selectCardRarityTypeOkCallback) : base( UiId.PopUpUi_CardRarityTypePopUpUi, false )
	{
		_userConvenienceMode = userConvenienceMode;
		_selectCardRarityTypeOkCallback = selectCardRarityTypeOkCallback;
    }

	
	public CallbackType _selectCardRarityTypeOkCallback;
	public UserConvenienceMode _userConvenienceMode;
}
