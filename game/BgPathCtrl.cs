/*
 * Cycles a UI texture through a fixed list of background image paths and shows the current path in
 * a label. Awake fills the list and shows the first entry. ChangePrevBg and ChangeNextBg move a
 * shared index with wrap-around, then call UpdateUi, which loads the sprite at that index and
 * writes the path text. The list must be filled before either change method runs, since both index
 * into it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgPathCtrl : MonoBehaviour {
	public UITexture _bgTx;
	public UILabel _bgName;

	/// <summary>
	/// Position in _bgTxPathList of the shown background; the change methods keep it between 0 and
	/// Count - 1.
	/// </summary>
	int _index = 0;

	List<string> _bgTxPathList = new List<string>();

	void Awake() {
		// Clearing first means the list holds only the 42 entries added below, seven place groups
		// of six each.
		_bgTxPathList.Clear();
		
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Crossroad_1"); 
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Crossroad_2");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Crossroad_3");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Crossroad_4");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Crossroad_5");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Crossroad_6");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Forest_1");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Forest_2");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Forest_3");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Forest_4");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Forest_5");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Forest_6");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_OfficeTown_1");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_OfficeTown_2");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_OfficeTown_3");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_OfficeTown_4");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_OfficeTown_5");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_OfficeTown_6");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Park_1");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Park_2");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Park_3");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Park_4");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Park_5");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Park_6");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Riverside_1");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Riverside_2");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Riverside_3");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Riverside_4");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Riverside_5");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Riverside_6");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Shrine_1");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Shrine_2");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Shrine_3");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Shrine_4");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Shrine_5");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Shrine_6");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Subway_1");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Subway_2");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Subway_3");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Subway_4");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Subway_5");
		_bgTxPathList.Add("Images/Illust/Bg/Mission_Subway_6");

		// Start at the first path so Prev and Next step from a known position.
		_index = 0;
		SpriteLoader.LoadSprite(_bgTx, _bgTxPathList[_index]);
		UpdateUi();
	}

	public void ChangePrevBg() {
		_index--;
		// Stepping back from the first entry wraps to the last: with 42 paths, index 0 becomes 41.
		if (_index < 0) {
			_index = _bgTxPathList.Count - 1;
		}

		UpdateUi();
	}

	public void ChangeNextBg() {
		_index++;
		// Stepping past the last entry wraps to the first: index 41 becomes 0.
		if (_index >= _bgTxPathList.Count) {
			_index = 0;
		}

		UpdateUi();
	}

	/// <summary>
	/// Loads the texture at the current index into _bgTx and shows the raw resource path in
	/// _bgName; both fields must be assigned in the inspector.
	/// </summary>
	void UpdateUi() {
		SpriteLoader.LoadSprite(_bgTx, _bgTxPathList[_index]);
		_bgName.text = _bgTxPathList[_index];
	}
}
