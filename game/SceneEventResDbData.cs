/*
 * Builds a scene event resource entry from a loaded record. It converts the record's UI code and
 * chooses the resource path by loading mode.
 */
using UnityEngine;


public class SceneEventResDbData
{
	// データ作成（コンバータで渡された文字列を型に合わせて変換しています）
	public SceneEventResDbData(SceneEventResRecord record)
	{
		this.id = record.id;
		this.sceneEventKey = record.sceneEventKey;
		this.invokeUi = ClientViewFunc.CovertUiId((SceneEvtCondiUiId)record.invokeUi);
		// Bundle loading keeps only the name; otherwise path and name are joined.
		if (RbResources.Instance._bundleCachingLoader != null && GameOption.Instance._useBundle)
		{
			this.fullPath = record.name;
		}
		else
		{
			this.fullPath = record.path + record.name;
		}
	}
	// フィールド
#pragma warning disable 0649
	public string		id;
	public string		fullPath;
	public string		sceneEventKey;
	public UiId			invokeUi;
#pragma warning restore 0649
}
