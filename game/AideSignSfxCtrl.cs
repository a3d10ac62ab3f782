/*
 * Holds, for each aide id, an array of face animation materials, plus a dialogue label that is
 * hidden as soon as the component wakes.
 */
using UnityEngine;

/// <summary>
/// 協力者用のSF演出実行クラス
/// </summary>
[System.Serializable]
public class AideSignSfxInfo
{
	public string _aideId;
	public UnityEngine.Material[] _faceAniMaterial;
}


public class AideSignSfxCtrl : MonoBehaviour {

	public AideSignSfxInfo[]	_aideSignSfxInfo;//協力者用のSpriteの参照用
	public UILabel				_aideDialogueLb;

	void Awake()
	{
		_aideDialogueLb.gameObject.SetActive(false);
	}
}
