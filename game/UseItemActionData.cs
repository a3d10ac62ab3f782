/*
 * Records an item use as a client action holding the item number, serialized after the head as
 * [<head>,itemNo], e.g. [<head>,9001].
 */
using ClientActionType = Entity.ClientActionType;
using UnityEngine;
using System.Text;

public class UseItemActionData : ClientActionData
{
	long _itemNo;

	public UseItemActionData(long itemNo)
		: base(ClientActionType.UseItem)
	{
		_itemNo = itemNo;
	}

	public override string GetJsonArray()
	{
		var sb = new StringBuilder(1024);
		sb.Append("[");
		sb.Append(GetJsonArrayHead());
		sb.Append(",");
		sb.Append(_itemNo.ToString());
		sb.Append("]");
		return sb.ToString();
	}
}
