/// <summary>
/// Pairs a card id with a float running total of probability; the struct itself does not check
/// order or range.
/// </summary>
public struct KaizinCardProbabilityData
{
	public long _id;
	public float _accumulatedProbability;

	public KaizinCardProbabilityData(long id, float accumulatedProbability)
	{
		_id = id;
		_accumulatedProbability = accumulatedProbability;
	}
}
