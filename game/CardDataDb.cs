/*
 * A mutable value record that bundles a type, maximum guts, attack power, an action id and an
 * attack type.
 */
using static CommonDefine;

public struct CardDataDb
{
	public CardDataDb(KaizinType kaizinType, int maxGuts, int atkPower, int specialActionDbId, AttackType attackType)
	{
		_kaizinType = kaizinType;
		_maxGuts = maxGuts;
		_atkPower = atkPower;
		_specialActionDbId = specialActionDbId;
		_attackType = attackType;
	}

	public KaizinType _kaizinType;
	public int _maxGuts;
	public int _atkPower;
	public int _specialActionDbId;
	public AttackType _attackType;
}
