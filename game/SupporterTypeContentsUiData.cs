/// <summary>
/// Filter button data: a supporter type plus the caption id passed to the base.
/// </summary>
public class SupporterTypeContentsUiData : ButtonContentsUiData {
	public SupporterType _supporterType { get; private set; }

	public SupporterTypeContentsUiData(SupporterType supporterType, string capId) : base(capId, true) {
		_supporterType = supporterType;
	}
}
