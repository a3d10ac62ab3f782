/*
 * Component holding per-language translation file entries that scene events read.
 */
using System.Collections.Generic;
using UnityEngine;

public class RbSceneEventText : MonoBehaviour
{
	public List<TextAssetByLang> translationFileInfoList;
}
