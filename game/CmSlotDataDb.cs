using UnityEngine;

using System.CodeDom;

// ライブラリ
using JsonFx.Json;

/// <summary>
/// Adds icon texture and material locations to the base slot record.
/// </summary>
public class CmSlotDataDb : SlotDataDb
{
	/// <summary>
	/// アイコンのテクスチャパス.
	/// </summary>
	public string	iconTxPath;

	/// <summary>
	/// アイコンのテクスチャ名.
	/// </summary>
	public string	iconTxName;

	/// <summary>
	/// アイコンのマテリアルパス.
	/// </summary>
	public string	iconMatPath;

	/// <summary>
	/// アイコンのマテリアル名.
	/// </summary>
	public string	iconMatName;
}
