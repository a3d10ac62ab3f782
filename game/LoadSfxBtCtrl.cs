/*
 * On click, this asks the shared SfxManager to load one battle-win sound, and it logs both the
 * returned container and each event type reported back.
 */
using UnityEngine;

public class LoadSfxBtCtrl : MonoBehaviour {

	void OnClick()
	{
		Debug.Log("OnClick");
		SfxContainer sfxContainer = SfxManager.instance.LoadSfx(@"SFXs/Battle/BattleWin/BattleWin", TestSfxEventCallback);
		Debug.Log("sfxContainer : " + sfxContainer);
	}
	
	public void TestSfxEventCallback( SfxContainer cont, SfxEventType eventType, string slotName)
	{
		Debug.Log("TestSfxEventCallback eventType : " + eventType);
	}
}
