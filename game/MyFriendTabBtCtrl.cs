/*
 * A friend tab button with a notice marker. An outside event shows or hides the marker. Clicking
 * the button sets _isClicked, and the next community tab click event then hides the marker and
 * clears the flag.
 */
using System;
using UnityEngine;
public class MyFriendTabBtCtrl : TabBtCtrl {

	public GameObject _noticeSp = null;
 	private bool _isClicked = false;

	protected override void InitEventHandler(){
		base.InitEventHandler();
		CvEventMgr.HandleSetActiveMyFriendNoticeEvent = HandleSetActiveMyFriendNoticeEvent;
		CvEventMgr.HandleClickCommunitySceneTabBtEvent = HandleClickCommunitySceneTabBtEvent;
	}

	public override void Activate() {
		base.Activate();
		// Activation always starts with the marker hidden.
		NGUITools.SetActive(_noticeSp, false);
	}

	public override void Reset() {
		base.Reset();
		// A reset clears the click flag.
		_isClicked = false;
	}

	protected override void HandleClick() {
		base.HandleClick();
		if(!_isClicked){
			_isClicked = true;
		}
	}

	private void HandleSetActiveMyFriendNoticeEvent(EventArgs eventArgs){
		CvEventMgr.SetActiveMyFriendNoticeEventArgs setActiveMyFriendNoticeEventArgs = eventArgs as CvEventMgr.SetActiveMyFriendNoticeEventArgs;
		NGUITools.SetActive(_noticeSp, setActiveMyFriendNoticeEventArgs._isActive);
	}

	private void HandleClickCommunitySceneTabBtEvent(EventArgs eventArgs){
		// Only a prior click on this button lets the community tab event hide the marker;
		// otherwise the marker keeps the state set by the notice event.
		if(_isClicked){
			NGUITools.SetActive(_noticeSp, false);
			_isClicked = false;
		}	
	}
}
