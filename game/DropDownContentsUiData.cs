/*
 * Per-entry data for one drop-down item: _capIdOrCap holds the entry's value and _isCapId says how
 * to read it, defaulting to true; both are set once in the constructor and are read-only from
 * outside.
 */
using UnityEngine;

/// <summary>
/// ドロップダウンコンテンツUiデータクラス.
/// </summary>
public class DropDownContentsUiData : IUiData
{
	/// <summary>
	/// カプセルIDまたは、カプセル名.
	/// </summary>
	public string _capIdOrCap { get; private set; }

	/// <summary>
	/// カプセルIDならtrue, カプセル名ならfalse.
	/// </summary>
	public bool _isCapId { get; private set; }

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="capIdOrCap">カプセルIDまたは、カプセル名.</param>
	/// <param name="isCapId">カプセルIDならtrue, カプセル名ならfalse.</param>
	public DropDownContentsUiData(string capIdOrCap, bool isCapId = true)
	{
		this._capIdOrCap = capIdOrCap;
		this._isCapId = isCapId;
	}
}
