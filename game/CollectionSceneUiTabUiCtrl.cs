using UnityEngine;

/// <summary>
/// 図鑑シーンタブUiのコントローラー.
/// </summary>
public class CollectionSceneUiTabUiCtrl : UiCtrl
{
	public GameObject _eventReceiver; //イベント受信オブジェクト
}
