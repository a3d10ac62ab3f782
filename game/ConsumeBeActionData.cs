/*
 * Records a consume action as a client action holding a delta and a current value, serialized as
 * [<head>,delta,now], e.g. [<head>,-3,17].
 */
using ClientActionType = Entity.ClientActionType;
using UnityEngine;
using System.Text;

public class ConsumeBeActionData : ClientActionData
{
	int _deltaBe;
	int _nowBe;

	public ConsumeBeActionData(int deltaBe, int nowBe)
		: base(ClientActionType.ConsumeBe)
	{
		_deltaBe = deltaBe;
		_nowBe = nowBe;
	}

	public override string GetJsonArray()
	{
		var sb = new StringBuilder(1024);
		sb.Append("[");
		sb.Append(GetJsonArrayHead());
		sb.Append(",");
		sb.Append(_deltaBe.ToString());
		sb.Append(",");
		sb.Append(_nowBe.ToString());
		sb.Append("]");
		return sb.ToString();
	}
}
