/*
 * Shows a UI object for display_time_ seconds after Activate, counting time in Update, then hides
 * it through Deactivate. A deactivate callback is kept until Deactivate runs it and Reset clears
 * it. Passing null to Activate keeps any callback set earlier.
 */
using UnityEngine;

public class DisplayCtrl : MonoBehaviour {
	private bool is_active_;
	public float display_time_;
	private float elapsed_time_;
	private CallbackType handle_deactivate_;
	
	void Start() {
		handle_deactivate_ = null;
		Deactivate();
	}
	void Update() {
		if (is_active_) {
			elapsed_time_ += Time.deltaTime;
			if (elapsed_time_ >= display_time_) {
				Deactivate();
			}
		}
	}
	
	/// <summary>
	/// Sets the UISprite's sprite before showing the object, so it appears with the new image.
	/// </summary>
	public void Activate(string sprite_name, CallbackType handle_deactivate = null) {
		gameObject.GetComponent<UISprite>().spriteName = sprite_name;
		Activate(handle_deactivate);
	}
	
	public void Activate(CallbackType handle_deactivate = null) {
		if (handle_deactivate != null) {
			handle_deactivate_ = handle_deactivate;
		}
		
		NGUITools.SetActive(gameObject, true);
		elapsed_time_ = 0.0f;
		is_active_ = true;
	}
	public void Deactivate() {
		NGUITools.SetActive(gameObject, false);
		
		if (handle_deactivate_ != null) {
			handle_deactivate_();
		}
		Reset();
	}
	
	public void Reset() {
		elapsed_time_ = 0.0f;
		handle_deactivate_ = null;
	}
}
