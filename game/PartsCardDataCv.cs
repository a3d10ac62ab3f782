/*
 * Defines card records: a base with card type, number, id and equipped flag; PartsSockCv with id,
 * exp and amount; and a parts card subclass that fixes the type to PartsCard. The parts card
 * stores only an acquisition time of its own. Each stat getter looks the card up by id in
 * PartsCardDbMgr on every call. GetPartsCardAbility picks one stat by category and returns 0 for
 * any unlisted category.
 */
using static Entity;

public class CardCvData
{
	public CardCvData(CardType cardType, long no, int id, bool isEquipped)
	{ 
		_cardType = cardType;
		_no = no;
		_id = id;
		_isEquipped = isEquipped;
	}

	public CardType _cardType;
	public long _no;
	public int _id;
	public bool _isEquipped;
}




public class PartsSockCv
{
	/// <summary>
	/// The -1 initializer is always replaced, because the only constructor assigns id.
	/// </summary>
	public int _id = -1;
	public int _exp;
	public int _amt;

	public PartsSockCv(int id, int exp, int amt)
	{
		_id = id;
		_exp = exp;
		_amt = amt;
	}
}

public class PartsCardDataCv : CardCvData
{
	public PartsCardDataCv(
		long no,
		int id,
		bool isEquipped,
		long acquiredTime = 0) : base(CardType.PartsCard, no, id, isEquipped)
	{
		// Defaults to 0 when the caller omits it.
		_acquiredTime = acquiredTime;
	}

	//動的な値
	public long _acquiredTime {get; private set;}

	public int GetOffensePower()
	{
		PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(_id);
		return partsCardDataDb.offensePower;
	}

	public int GetDefensePower()
	{
		PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(_id);
		return partsCardDataDb.defensePower;
	}

	public int GetBc()
	{
		PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(_id);
		return partsCardDataDb.tacticalPoint;
	}

	/// <summary>
	/// カテゴリごとに異なる，パーツの強さを示す数値
	/// - 武器：攻撃力
	/// - 防具：防御力
	/// - アクセサリー：BC
	/// </summary>
	/// <returns>パーツの強さを示す数値</returns>
	public int GetPartsCardAbility()
	{
		int partsCardAbility = 0;
		PartsCategory partsCategory = GetPartsCategory();
		// The category lookup and the stat lookup are separate, so each call reads the table
		// twice. For example, Armor leads to GetDefensePower.
		switch (partsCategory)
		{
		case PartsCategory.Weapon:
			partsCardAbility= GetOffensePower();
			break;
		case PartsCategory.Armor:
			partsCardAbility = GetDefensePower();
			break;
		case PartsCategory.Accessory:
			partsCardAbility = GetBc();
			break;
		default:
			break;
		}
		return partsCardAbility;
	}
	
	public PartsCategory GetPartsCategory()
	{
		PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(_id);
		// Casts the raw value without a range check, so an unlisted number falls into the default
		// branch of GetPartsCardAbility and yields 0.
		return (PartsCategory)partsCardDataDb.partsCategory;
	}
}
