/// <summary>
/// Carries the outcome of a DNA PvP battle: the result type, DNA set and code ids, the opponent's
/// name, a card object and whether the code was completed. The constructor only copies its
/// arguments.
/// </summary>
public class DnaPvpBattleResultDataCv
{
	public BattleResultType _battleResult;
	public int _dnaSetDbId;
	public int _dnaCodeDbId;
	public string _targetName;
	public KaizinCardDataCv _kaizinCardDataCv;
	public bool _isDnaCodeComplete;

	public DnaPvpBattleResultDataCv(
		BattleResultType battleResult,
		int dnaSetDbId, int dnaCodeDbId, string targetName,
		KaizinCardDataCv kaizinCardDataCv, bool isDnaCodeComplete)
	{
		_battleResult = battleResult;
		_dnaSetDbId = dnaSetDbId;
		_dnaCodeDbId = dnaCodeDbId;
		_targetName = targetName;
		_kaizinCardDataCv = kaizinCardDataCv;
		_isDnaCodeComplete = isDnaCodeComplete;
	}
}
