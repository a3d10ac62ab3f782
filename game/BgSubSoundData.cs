/*
 * Serializable record pairing a data name with a list of background audio clips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BgSubSoundData
{
    public string _probDbDataName;
    public List<AudioClip> _bgSubSoundList = new List<AudioClip>();
}
