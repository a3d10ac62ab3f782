/*
 * Button that sends a WebToRootUi event naming the UI screen picked in the inspector.
 */
using UnityEngine;
using static Entity;

public class WebLauncherTestButton : MonoBehaviour {
	public enum WebLauncherTestCase
	{
		/// <summary>
		/// Only GiftBox has an explicit value, 0; the rest follow as 1, 2 and 3. Inspector choices
		/// are stored by these numbers, so reordering changes which case a saved button uses.
		/// </summary>
		GiftBox	= 0,
		GachaScene,
		Shop_Item,
		Shop_Ec,
		
	}
	
	public WebLauncherTestCase	_WebLauncherTestCase;

	private void OnClick()
	{
		// A value outside the four cases sends nothing.
		switch(_WebLauncherTestCase){
			case WebLauncherTestCase.GiftBox:
				CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.PresentSceneUi));
				break;
			case WebLauncherTestCase.GachaScene:
				CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.GachaSceneUi));
				break;
			case WebLauncherTestCase.Shop_Item:
				CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.Shop_ItemUi));
				break;
			case WebLauncherTestCase.Shop_Ec:
				// Shop_Ec maps to Shop_EmpireBankUi rather than to a similarly named ID.
				CvEventMgr.SendWebToRootUiEvent(new CvEventMgr.WebToRootUiEventArgs(UiId.Shop_EmpireBankUi));
				break;
			default:
				break;
		}
	}
}
