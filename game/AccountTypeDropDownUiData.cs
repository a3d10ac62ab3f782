/// <summary>
/// A drop-down item with an account ID type. The base gets the caption ID and true.
/// </summary>
public class AccountTypeDropDownUiData : DropDownContentsUiData {
	
	/// <summary>
    /// アカウントIDタイプ
    /// </summary>
    public int _accountIdType { get; private set; }


	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="accountIdType">アカウント情報</param>
	public AccountTypeDropDownUiData( int accountIdType, string capId ) : base( capId, true ) {
		_accountIdType = accountIdType;			// アカウントIDタイプ
	}
}
