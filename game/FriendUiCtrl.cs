/*
 * Fills a player card panel with four things: an illustration from the costume matched to a kaizin
 * type's leader, an optional level, a name, and three card thumbnails. Init must run before either
 * ActivateAndUpdateUi overload, because it builds the thumbnail controller list that they index
 * into. The BattlePlayer overload converts the entity's fields and forwards them to the main
 * overload.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendUiCtrl : UiCtrl
{
	public UITexture _FriendIllustTx;
    public FriendLvUiCtrl _FriendLvUiCtrl;
    public FriendNameUiCtrl _FriendNameUiCtrl;
    public GameObject[] _KaizinCardThumbUiList;
    public PrefabSlot[] _KaizinCardThumbUiPsList;
    public List<KaizinCardThumbUiCtrl> _kaizinCardThumbUiCtrlList
    { 
        get;
        private set;
    }

    public FriendUiCtrl() : base()
    {

    }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        _kaizinCardThumbUiCtrlList = new List<KaizinCardThumbUiCtrl>();

        // Adds one controller per prefab slot, in the order of _KaizinCardThumbUiPsList; each call
        // to Init replaces the whole list.
        foreach (var _KaizinCardThumbUiPs in _KaizinCardThumbUiPsList)
        {
            _kaizinCardThumbUiCtrlList.Add(_KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>());
        }
    }

	public void ActivateAndUpdateUi(KaizinType kaizinType, int costumeDbId, string name, List<int> kaizinCardDbIdList, int lv = -1, string countryCode = null) 
	{
        Activate();

		int leaderDbId = LeaderDbMgr.GetLeaderDbId (kaizinType);
		var costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData (costumeDbId, leaderDbId);
		SpriteLoader.LoadSprite(_FriendIllustTx, costumeDbData.illustPath);

        // A level of -1 (the default) or a missing level UI leaves the level label unchanged.
        if (lv != -1 && _FriendLvUiCtrl != null)
        {
            _FriendLvUiCtrl.UpdateUi(lv);
        }

        _FriendNameUiCtrl.UpdateUi(name);

        // Exactly three thumbnails are filled and each is reset to an opaque white tint, so both
        // the id list and the controller list need at least three entries.
        for (var i = 0; i < 3; i++)
        {
            var kaizinCardDbId = kaizinCardDbIdList[i];
            _kaizinCardThumbUiCtrlList[i].UpdateUi(kaizinCardDbId);
            _kaizinCardThumbUiCtrlList[i].UpdateColor(new Color(1.0f,1.0f,1.0f,1.0f));
        }
	}
        
    public void ActivateAndUpdateUi(Entity.BattlePlayer battlePlayer )
    {
        var kaizinType = KaizinTypeDbMgr.GetKaizinType(battlePlayer.kaizinType);

        List<int> kaizinCardDbIdList = new List<int>();
        for(int i = 0; i < 3; i++)
        {
            kaizinCardDbIdList.Add(battlePlayer.kaizinCards[i].itemId);
        }
        // Passes -1 as the level, so the level label is not updated for battle players.
        ActivateAndUpdateUi(kaizinType, battlePlayer.costumeId, battlePlayer.name, kaizinCardDbIdList, -1, battlePlayer.countryCode);

    }
}
