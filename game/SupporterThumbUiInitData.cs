/// <summary>
/// Init data that only passes the supporter slot index to its base.
/// </summary>
public class SupporterThumbUiInitData : EquippedKaizinCardItemUiInitData {
	public SupporterThumbUiInitData(int index) : base(index) {
	}
}
