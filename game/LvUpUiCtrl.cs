/*
 * Fills a level-up pop-up from LvUpPopUpUiData. ActivateAndUpdateUi stores the data and calls
 * UpdateUi, which loads the leader's type sprite, costume portrait and agit icon, then reads the
 * level table rows for the new level and the one below it. The old energy value is shifted by the
 * player's gap from the table cap.
 */
using UnityEngine;

/// <summary>
/// Shows the new level next to old and new cost, energy and friend caps.
/// </summary>
public class LvUpUiCtrl : PopUpUiCtrl
{
	public SfxDigitBoard _lvSdb;
    public UITexture _agitTx;
    public UITexture _leaderTx;
    public UISprite _kaizinTypeSp;

    public UILabel _oldBcLb;
    public UILabel _newBcLb;
    public UILabel _oldEnergyLb;
    public UILabel _newEnergyLb;
    public UILabel _oldFriendLb;
    public UILabel _newFriendLb;

    private LvUpPopUpUiData _uiData;

    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_LvUp);

		// Digit board set with windingMode off when the pop-up wakes.
		_lvSdb.windingMode = false;
    }




    #endregion

    #region Public method

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        // UpdateUi needs this to be an LvUpPopUpUiData; any other type leaves _uiData null.
        _uiData = uiData as LvUpPopUpUiData;

        UpdateUi();
    }

    public void UpdateUi()
    {
        // The old level is taken to be exactly one below the new one, so the table needs a row for
        // newLv - 1.
        int oldLv = _uiData._newLv - 1;

		_lvSdb.SetNumber(_uiData._newLv);

        LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(_uiData._leaderId);
        // The type sprite comes from the leader's own row, not from the pop-up data.
        KaizinTypeDataDb kaizinTypeDataDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(leaderDbData.kaizinTypeId);
        CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(_uiData._costumeDbId, _uiData._leaderId);
        AgitDbData agitDbData = AgitDbMgr.Instance.GetAgitDataDb(_uiData._agitId);

        _kaizinTypeSp.spriteName = kaizinTypeDataDb.charSelImageSpName;
        SpriteLoader.LoadSprite(_leaderTx, costumeDbData.portraitPath);
        SpriteLoader.LoadSprite(_agitTx, agitDbData.iconPath);

        LevelDataDb oldLevelDataDb = LevelDbMgr.Instance.GetLevelDataDbByLv(oldLv);
        LevelDataDb newLevelDataDb = LevelDbMgr.Instance.GetLevelDataDbByLv(_uiData._newLv);

        //古い値と新しい値が同じにならないように、差分だけ加えて表示させています。
        int plDeltaEngeryVal = _uiData._maxEnergy - newLevelDataDb.maxEnergy;
        // Example: table caps of 50 and 55 with a player max of 60 give a delta of 5, so old shows
        // 55 and new shows 60.
        int oldEnergyVal = oldLevelDataDb.maxEnergy + plDeltaEngeryVal;

        _oldEnergyLb.text = oldEnergyVal.ToString();
        _newEnergyLb.text = _uiData._maxEnergy.ToString();
        // Cost and friend caps are shown straight from the table rows, with no delta.
        _oldBcLb.text = oldLevelDataDb.cost.ToString();
        _newBcLb.text = newLevelDataDb.cost.ToString();
        _oldFriendLb.text = oldLevelDataDb.maxFriends.ToString();
        _newFriendLb.text = newLevelDataDb.maxFriends.ToString();
    }
    public override void Deactivate()
    {
        base.Deactivate();
    }

    #endregion
}
