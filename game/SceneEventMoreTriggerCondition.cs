/*
 * A serializable extra trigger condition for scene events: a condition kind plus an integer and a
 * string argument. The constructor sets INVALID, 0 and an empty string. Clone copies all three
 * fields into a new instance.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneEventMoreTriggerCondition : System.ICloneable {
	public SceneEventMoreTriggerCondition():base() {
		this.argInteger = 0;
		this.additionalCondition = SceneEventAdditonalTriggerCondition.INVALID;
		this.argString = string.Empty;
	}

	public SceneEventAdditonalTriggerCondition additionalCondition;
	public int argInteger;
	public string argString;

	/// <summary>
	/// A shallow field copy; the string reference is shared, which leaves no link between copies
	/// since .NET strings are immutable.
	/// </summary>
	public object Clone() {
		SceneEventMoreTriggerCondition sceneEventMoreTriggerEvent = new SceneEventMoreTriggerCondition();
		sceneEventMoreTriggerEvent.additionalCondition = this.additionalCondition;
		sceneEventMoreTriggerEvent.argInteger = this.argInteger;
		sceneEventMoreTriggerEvent.argString = this.argString;
		return sceneEventMoreTriggerEvent;
	}
}
