/*
 * Holds an item id for a thumbnail UI, which stays -1 until set.
 */
using UnityEngine;

using Ent = Entity;

using Osc = ClientLogicConst;


public class IndicatedThumbUiCtrl : UiCtrl
{
	protected long _itemId = -1;

	public IndicatedThumbUiCtrl() : base()
	{}

	public long GetItemId()
	{
		return _itemId;
	}
}
