/// <summary>
/// Pairs an offense power and a defense power as public, mutable int fields.
/// </summary>
public struct CostumeDataCl
{
	public int _offensePower;
	public int _defensePower;

	public CostumeDataCl(int offensePower, int defensePower)
	{
		_offensePower = offensePower;
		_defensePower = defensePower;
	}
}
