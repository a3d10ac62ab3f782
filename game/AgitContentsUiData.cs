/*
 * Sort-menu entry for the agit inventory that pairs an AgitSortMethod with its caption key.
 */
using UnityEngine;

// Inventory 画面用コンテンツ UI データ
public class AgitContentsUiData : ButtonContentsUiData
{
	public AgitSortMethod _agitSortMethod	{ private set; get; }

	public AgitContentsUiData (AgitSortMethod agitSortMethod, string capId) : base(capId, true)
	{
		_agitSortMethod	= agitSortMethod;
	}
}
