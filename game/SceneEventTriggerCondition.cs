/*
 * A serializable scene event trigger condition: a condition kind plus an integer and a string
 * argument. It defaults to INVALID, 0 and an empty string, and Clone copies each field.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneEventTriggerCondition : System.ICloneable {
	public SceneEventTriggerCondition():base() {
		this.argInteger = 0;
		this.additionalCondition = SceneEventAdditonalTriggerCondition.INVALID;
		this.argString = string.Empty;
	}

	public SceneEventAdditonalTriggerCondition additionalCondition;
	public int argInteger;
	public string argString;

	/// <summary>
	/// The string field is shared by reference, as strings cannot be changed in place.
	/// </summary>
	public object Clone() {
		SceneEventTriggerCondition sceneEventTriggerEvent = new SceneEventTriggerCondition();
		sceneEventTriggerEvent.additionalCondition = this.additionalCondition;
		sceneEventTriggerEvent.argInteger = this.argInteger;
		sceneEventTriggerEvent.argString = this.argString;
		return sceneEventTriggerEvent;
	}

}
