/*
 * Carries the raid reward lists to the popup. The card list is copied into a new List, so later
 * changes to the caller's list don't alter it, and a null card list throws. The item list is kept
 * by reference and may be null.
 */
using System.Collections.Generic;
using static Entity;

/// <summary>
/// レイド時に紅白戦果などで獲得したカードリスト表示UIのデータ定義
/// </summary>
public class RaidRewardPopUpUiData : PopUpUiData
{
	/**
     * コンストラクタ
     * @param	kaizinCardDataCvList 獲得カードリスト
     * @param	normalItemList 獲得アイテムリスト
     */
	public RaidRewardPopUpUiData( List<KaizinCardDataCv> kaizinCardDataCvList, List<ItemStackChanged> normalItemList) : base( UiId.PopUpUi_RaidRewardPopUpUi, false )
	{
		_kaizinCardDataCvList = new List<KaizinCardDataCv>( kaizinCardDataCvList );
		_normalItemList = normalItemList;
	}

	//======================================
	// メンバー変数
	//======================================
	public List<KaizinCardDataCv> _kaizinCardDataCvList;
    public List<ItemStackChanged> _normalItemList;
}
