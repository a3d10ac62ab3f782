/*
 * Records a battle start as a client action carrying the item ids of the given enemy cards,
 * serialized after the head in list order, e.g. [<head>,101,102].
 */
using ClientActionType = Entity.ClientActionType;
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class BattleStartActionData : ClientActionData
{
	List<int> _kaizinCardDbIdList = new List<int>();

	public BattleStartActionData(List<Entity.KaizinCard> enemyCardList)
		: base(ClientActionType.BattleStart)
	{
		// The ids are copied at construction, so later changes to the caller's list do not alter
		// the record. A null list throws when the foreach starts.
		foreach ( var card in enemyCardList )
		{
			_kaizinCardDbIdList.Add(card.itemId);
		}
	}

	public override string GetJsonArray()
	{
		var sb = new StringBuilder(1024);
		sb.Append("[");
		sb.Append(GetJsonArrayHead());
		sb.Append(",");

		for ( int i = 0; i < _kaizinCardDbIdList.Count; i++ )
		{
			if ( i > 0 )
				sb.Append(",");

			int kaizinCardDbId = _kaizinCardDbIdList[i];
			sb.Append(kaizinCardDbId.ToString());
		}

		sb.Append("]");
		return sb.ToString();
	}
}
