/*
 * Sort-menu entry for the costume inventory that pairs a CostumeSortMethod with its caption key.
 */
using UnityEngine;

// Inventory 画面用コンテンツ UI データ
public class CostumeContentsUiData : ButtonContentsUiData 
{
	public CostumeSortMethod _costumeSortMethod	{ private set; get; }

	public CostumeContentsUiData (CostumeSortMethod costumeSortMethod, string capId) : base(capId, true)
	{
		_costumeSortMethod	= costumeSortMethod;
	}
}
