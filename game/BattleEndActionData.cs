/*
 * Records the end of a battle as a client action whose JSON array holds only the base class head,
 * giving [<head>] with no extra fields.
 */
using ClientActionType = Entity.ClientActionType;
using UnityEngine;
using System.Text;

public class BattleEndActionData : ClientActionData
{
	public BattleEndActionData()
		: base(ClientActionType.BattleEnd)
	{
	}

	public override string GetJsonArray()
	{
		var sb = new StringBuilder(1024);
		sb.Append("[");
		sb.Append(GetJsonArrayHead());
		sb.Append("]");
		return sb.ToString();
	}
}
