/*
 * Base encounter popup. ActivateAndUpdateUi loads the "Head_Alliance_Meet" effect, binds three of
 * its slots to the illustration, keeps the player data for subclass button handlers, then calls
 * the virtual UpdateUi. UpdateUi fills the illustration, name, level, rank and greeting.
 * Subclasses call it first and then set _encounterDescLb.
 */
using UnityEngine;

public class EncounterUiCtrl : PopUpUiCtrl
{
    #region Serialize variables
    public UITexture _illustTx;
    public UILabel _nameLb;
    public UILabel _lvLb;
    public UILabel _rankLb;
    public UILabel _greetingMsgLb;
    public UILabel _encounterDescLb;
    public UITexture _encounterSp;
    #endregion
    
    #region Protected variables
    /// <summary>
    /// Loaded on every activation; EncounterOtherPlayerUiCtrl unloads it in its button handlers.
    /// </summary>
    protected SfxContainer _effect;
    protected EncounterPlayerCvData _encounterPlayerCvData;
    #endregion

    #region Public functions
    public EncounterUiCtrl() : base() {} 
    public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        
        EncounterPopUpUiData encounterUiData = uiData as EncounterPopUpUiData;
        _effect = SfxManager.instance.LoadSfxBySfxId("Head_Alliance_Meet");
        _effect.SetGameObjectSlot(SfxManager.CHARACTER, _illustTx.gameObject);
        _effect.SetGameObjectSlot(SfxManager.CHAR_TITLE, _illustTx.gameObject);
        _effect.SetGameObjectSlot(SfxManager.POP_TEXT, _illustTx.gameObject);
        _encounterPlayerCvData = encounterUiData._cvData;
        UpdateUi(encounterUiData._cvData);
    }

    public virtual void UpdateUi(EncounterPlayerCvData cvData)
    {
        LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(cvData._kaizinType);
        // The costume illustration is found by the player's costume id together with the leader id
        // resolved from the player's KaizinType.
        CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(cvData._costumeDbId, leaderDbData.id);
        
        SpriteLoader.LoadSprite(_illustTx, costumeDbData.illustPath);
        _nameLb.text = cvData._name;
        _lvLb.text = cvData._lv.ToString();
        _rankLb.text = ClientViewFunc.GetRankStr(cvData._rank);
        _greetingMsgLb.text = cvData._greetingMsg;
    }
    #endregion
    
}
