/*
 * A serializable description of who speaks in a scene: type, id, side, an optional image and a
 * description. Clone copies each field into a new instance.
 */
using System;
using UnityEngine;

[Serializable]
	public class SpeakerInfo : System.ICloneable {
		public SpeakerInfo():
		base(){}

		public SpeakerType speakerType;
		public int speakerId;
		public SpeakerSide speakerSide;
		public Texture2D miscSpeakerImage;
		public string desc;

		/// <summary>
		/// A shallow copy: the clone points to the same Texture2D object and does not get a new
		/// texture.
		/// </summary>
		public object Clone() {
			SpeakerInfo speakerInfo = new SpeakerInfo();
			speakerInfo.speakerType = this.speakerType;
			speakerInfo.speakerId = this.speakerId;
			speakerInfo.speakerSide = this.speakerSide;
			speakerInfo.miscSpeakerImage = this.miscSpeakerImage;
			speakerInfo.desc = this.desc;
			return speakerInfo;
		}
	}
