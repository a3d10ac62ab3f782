/// <summary>
/// Pairs an offense power and a defense power as public, mutable int fields.
/// </summary>
public struct PartsCardDataCl
{
	public int _offensePower;
	public int _defensePower;

	public PartsCardDataCl(int offensePower, int defensePower)
	{
		_offensePower = offensePower;
		_defensePower = defensePower;
	}
}
