using UnityEngine;

using Ent = CardPiece.Entity;

using Ccm = CardPiece.CommonConstMethod;
using Da = CardPiece.DebugAssist;
using Osc = CardPiece.ClientLogicConst;
using Cfv = CardPiece.ChangeFinderView;
using DmC = DefineMacroClient;

using CdmC = CardPiece.ContentsDbMgrClient;

/// <summary>
/// Base for thumbnails tied to an item. -1 means no item is set.
/// </summary>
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
