/*
 * Groups one language's three text assets so Unity can serialize them, and copies the group
 * through Clone.
 */
using System;
using UnityEngine;

[Serializable]
public class TextAssetByLang : System.ICloneable
{
	public CommonDefine.LangType _langType;
	public TextAsset _superFile;
	public TextAsset _mechanicFile;
	public TextAsset _occultFile;

	/// <summary>
	/// The copy shares the same TextAsset objects, since only references are assigned.
	/// </summary>
	public object Clone() {
		var data = new TextAssetByLang();
		data._langType = this._langType;
		data._superFile = this._superFile;
		data._mechanicFile = this._mechanicFile;
		data._occultFile = this._occultFile;

		return data;
	}
}
