/*
 * Shows a mission background texture for the inspector-chosen background and
 * slot-pattern-probability IDs. It loads at start and again on each reload click, so IDs edited at
 * runtime can be previewed.
 */
using UnityEngine;
using static Entity;

public class BgTestClient : MonoBehaviour {
	public UITexture	_MissionBgTx;
	public int			_MissionBgDbId;
	public int			_CmSlotPatternProbDbId;
	
	void Awake()
	{
		RbDebug._isSceneTest = false;
	}

	void Start()
	{
		UpdateUi();
	}

	public void UpdateUi()
	{
		BgPathColorData	bgPathColorData = MissionBgDbMgr.Instance.GetMissionBgPathColorData(_MissionBgDbId, _CmSlotPatternProbDbId);
		// The lookup runs even without a texture; only the sprite load is skipped.
		if(_MissionBgTx != null){
			SpriteLoader.LoadSprite(_MissionBgTx, bgPathColorData._path,
		            new Color(bgPathColorData._r, bgPathColorData._g, bgPathColorData._b));
		}
	}

	public void	HandleClickReloadBt()
	{
		UpdateUi();
	}
}
