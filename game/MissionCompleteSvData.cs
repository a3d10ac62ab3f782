/*
 * Builds the end-of-mission request entity in one pass from the collected rewards, the hero clear
 * states, the level and the action text. Defaults are set first, so a null reward object still
 * yields zero exp and money and empty item and DNA lists.
 */
using UnityEngine;
using System.Collections.Generic;
using static Entity;

public class MissionCompleteSvData
{
	public Entity.EndMissionParam _entity { get; private set; }

	public MissionCompleteSvData(long txNo, MissionAcquiredItemCvData missionAcquiredItemCvData, int lv, HeroClearState[] heroClearStateList, bool isCancel, string actionData)
	{

		_entity = new Entity.EndMissionParam();


		_entity.txNo = txNo;
		_entity.exp = 0;
		_entity.money = 0;
		_entity.isCancel = isCancel;
		_entity.items = new List<int>();
		_entity.dnaPieces = new List<Entity.DnaPieceQuantity>();


		if (missionAcquiredItemCvData != null)
		{
			// Money is the sum of _money and _clearMoney, and the score takes _coin through an
			// explicit int cast.
			_entity.exp = missionAcquiredItemCvData._exp;
			_entity.money = missionAcquiredItemCvData._money + missionAcquiredItemCvData._clearMoney;
			_entity.score = (int) missionAcquiredItemCvData._coin;

			// Card ids, parts card ids and clear items all go into the single items list, in that
			// order, and duplicates from different sources are kept.
			foreach(CardDataCv card in missionAcquiredItemCvData._kaizinCardDataList)
				_entity.items.Add(card._id);

			foreach(int cardId in missionAcquiredItemCvData._partsCardIdList)
				_entity.items.Add(cardId);

			foreach(int cardId in missionAcquiredItemCvData._clearItem)
				_entity.items.Add(cardId);

			// Each DNA dictionary entry becomes one piece record. Its completed card id and piece
			// number come from DnaCodeDbMgr, and the count is copied as is.
			foreach(KeyValuePair<int, int> kvp in missionAcquiredItemCvData._dnaCodeCountDic)
			{
				int dnaId = kvp.Key;
				int count = kvp.Value;
				int compItemId = DnaCodeDbMgr.GetKaizinCardDbIdByDnaComplete(dnaId);
				DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(dnaId);

				Entity.DnaPieceQuantity dnaPieceQuantity = new Entity.DnaPieceQuantity();
				dnaPieceQuantity.compItemId = compItemId;
				dnaPieceQuantity.pieceNo = dnaCodeDbData.pieceNo;
				dnaPieceQuantity.count = count;
				_entity.dnaPieces.Add(dnaPieceQuantity);
			}


		}


		// removeItems is always sent empty. Hero states are stored as their int enum values, and a
		// null hero list leaves heroContacts empty.
		_entity.removeItems = new List<long>();
		_entity.heroContacts = new List<int>();

		if (heroClearStateList != null)
		{
			foreach(HeroClearState heroClearState in heroClearStateList)
				_entity.heroContacts.Add((int) heroClearState);
		}

		_entity.level = lv;
		_entity.actionData = actionData;
	}

}
