/*
 * Plain shop item row; -1 in a field marks a value never filled in.
 */
using UnityEngine;


public class ShopItemDbData
{
	public long		id		= -1;
	public int		itemId	= -1;
	public int		price	= -1;
}
