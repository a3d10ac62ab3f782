/// <summary>
/// Carries four flags that the aide notice panel checks in this order: stolen DNA code, first
/// connect, event reward, notice. When all are false it falls back to a relogin line.
/// </summary>
public class AideNoticeUiData : IUiData
{
	public AideNoticeUiData(bool isStolenDnaCode, bool isFirstConnect, bool isExistEventReward, bool isNotice)
	{
		_isStolenDnaCode = isStolenDnaCode;
		_isFirstConnect = isFirstConnect;
		_isExistEventReward = isExistEventReward;
		_isNotice = isNotice;
	}
	
	public bool _isStolenDnaCode { get; private set; }
	
	public bool _isFirstConnect { get; private set; }
	
	public bool _isExistEventReward { get; private set; }
	
	public bool _isNotice { get; private set; }
	
}
