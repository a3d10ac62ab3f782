/*
 * Lets a viewer step through a fixed list of illustration resource paths, showing the current one
 * in a UI texture and its path as the label text. Awake fills the list and shows entry 0.
 * ChangePrevBg and ChangeNextBg move the shared index with wrap-around and then call UpdateUi,
 * which loads the texture and sets the label.
 */
using UnityEngine;
using System.Collections.Generic;

public class PortraitPathCtrl : MonoBehaviour 
{
	public UITexture _bgTx;
	public UILabel _bgName;
	
	/// <summary>
	/// Position in _bgTxPathList of the entry on screen; the wrap checks in both step methods keep
	/// it between 0 and Count - 1.
	/// </summary>
	private int _index;
	
	private List<string> _bgTxPathList = new List<string>();
	
	void Awake()
	{
		_bgTxPathList.Clear();
		// The order of the Add calls is the browse order, 41 entries in all. Some paths appear
		// more than once: akugou_1 three times, and crazycrawler_1 twice back to back. So stepping
		// can show the same image on consecutive or repeated steps.
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_000_akugou_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_001_sennou_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_018_peasantine_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_014_moscov_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_069_amariakugos_2");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_000_akugou_2");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_004_nameks_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_007_ebitan_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_007_ebitan_2");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_017_tankakugos_1");
		
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_026_vanityTFF_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_112_constellar_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_089_kerakeransa_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_000_akugou_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_002_kaizou_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_005_nt7_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_015_dopleaparat_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_000_akugou_2");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_008_hondam_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_023_crazycrawler_1");
		
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_023_crazycrawler_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_022_bakuon_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_021_eventain_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_113_malice_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_013_shadowman_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_000_akugou_3");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_069_amariakugos_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_088_kawahime_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_000_akugou_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_003_osen_1");
		
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_006_bone_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_020_tarotamama_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_000_akugou_2");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_021_eventain_2");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_009_kitsune_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_028_dotking_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_023_crazycrawler_3");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_015_dopleaparat_2");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_035_aquerius_1");
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_114_tamayo_1");
		
		_bgTxPathList.Add(@"Images/illust/Kaizin/img_kaizin_016_asitadou_1");
		
		_index = 0;
		
		SpriteLoader.LoadSprite( _bgTx, _bgTxPathList[_index], null );
		
		// UpdateUi also sets the label, so the first path shows as text from startup.
		UpdateUi();
	}
	
	public void ChangePrevBg()
	{
		// Stepping back from 0 wraps to the last entry: with the 41 paths added in Awake, index -1
		// becomes 40.
		--_index;
		
		if(_index < 0)
		{
			_index = _bgTxPathList.Count - 1;
		}

		UpdateUi();
	}
	public void ChangeNextBg()
	{
		// Stepping past the end wraps to the start: from 40, index 41 equals Count and resets to
		// 0.
		++_index;

		if(_index >= _bgTxPathList.Count)
		{
			_index = 0;
		}
		
		UpdateUi();
	}
	
	/// <summary>
	/// Loads the texture at the current index and writes the raw path string into the label, so the
	/// label shows the resource path, not a display name.
	/// </summary>
	private void UpdateUi()
	{
		SpriteLoader.LoadSprite( _bgTx, _bgTxPathList[_index], null );
		
		_bgName.text = _bgTxPathList[_index];
	}
}
