/*
 * Wraps a KaizinCardData copy and forwards most queries to it, so the data object passed in is not
 * shared with the wrapper. Equip writes a slot index into the data, and Unequip writes -1, which
 * IsEquipped reads as unequipped. ModifiedEntityKaizinCard refreshes the data from a server
 * entity. GetKaizinCardData returns the inner object itself, so changes made through it show up
 * here.
 */
using System;
using UnityEngine;
using static Entity;

/// <summary>
/// カイジンカードのマスタデータ＆サーバから持って来るユーザ依存データを保持
/// </summary>
public class KaizinCard
{
	private KaizinCardData _kaizinCardData = null;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="kaizinCardData"></param>
	public KaizinCard(KaizinCardData kaizinCardData)
	{
		_kaizinCardData = new KaizinCardData(kaizinCardData);
	}

	/// <summary>
	/// コピーコンストラクタ
	/// </summary>
	/// <param name="kaizinCard"></param>
	public KaizinCard(KaizinCard kaizinCard)
	{
		// The copy gets its own data object, with new socket and supporter lists, so equipping one
		// card leaves the other unchanged.
		_kaizinCardData = new KaizinCardData(kaizinCard._kaizinCardData);
	}

	//--------------------------
	// プロパティ
	public long _no
	{
		get { return _kaizinCardData._no; }
	}

	public int _id
	{
		get { return _kaizinCardData._id; }
	}

	public int _equipSlotIndex
	{
		get { return _kaizinCardData._equipSlotIndex; }
	}

	//--------------------------
	// パブリックメソッド
	public bool IsEquipped()
	{
		return _kaizinCardData.IsEquipped();
	}

	public int GetEquipSlotIndex()
	{
		return _kaizinCardData.GetEquipSlotIndex();
	}

	public void Equip(int equipSlotIndex)
	{
		_kaizinCardData._equipSlotIndex = equipSlotIndex;
	}

	public void Unequip()
	{
		_kaizinCardData._equipSlotIndex = -1;
	}

	public void AddCal(int cal)
	{
		_kaizinCardData.AddCal(cal);
	}

	public int GetAccCal()
	{
		return _kaizinCardData.GetAccCal();
	}

	public int GetCalToEnhanceBaseCard()
	{
		return _kaizinCardData.GetCalToEnhanceBaseCard();
	}

	public KaizinCardDataCv GetKaizinCardDataCv()
	{
		return _kaizinCardData.GetKaizinCardDataCv();
	}

	public int GetAttackPower()
	{
		return _kaizinCardData.GetAttackPower();
	}

	public int GetMaxGuts()
	{
		return _kaizinCardData.GetMaxGuts();
	}

	public KaizinCardData GetKaizinCardData()
	{
		return _kaizinCardData;
	}

	public void ModifiedEntityKaizinCard(Entity.KaizinCard kaizinCard)
	{
		_kaizinCardData.Update(kaizinCard);
	}

	/// <summary>
	/// True when the given card number is in the supporter list. Update fills that list with one
	/// entry per extension level and uses 0 for missing entries, so passing 0 can match an empty
	/// slot.
	/// </summary>
	public bool isSupporter(long kaizinCardNo)
	{
		return _kaizinCardData._supporterNoList.Contains(kaizinCardNo);
	}
}
