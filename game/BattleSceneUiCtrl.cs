/*
 * Runs the battle scene's UI. It registers under UiId.BattleSceneUi on Awake. After a move into
 * the scene, it shows exactly one child battle UI, chosen by the battle type, and starts that UI's
 * BGM through ClientViewConst._soundMgrCtrl. Activate hides every child held in _uiCtrlDic, so a
 * child only becomes visible through ActivateAndUpdateAfterMove. Activate and Deactivate both
 * unload unused assets through RbResources.
 */
using UnityEngine;

public class BattleSceneUiCtrl : SceneUiCtrl
{
    public BattleSceneUiCtrl(): base()
    {

    }

    void Awake()
    {
        AwakeUi(UiId.BattleSceneUi);
    }

	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
	}

	protected override void InitEventHandler()
	{
		base.InitEventHandler();
	}

    public override void Uninit()
    {
        // Uninitialises every child controller in _uiCtrlDic first, and only then the scene itself
        // through the base call.
        foreach (var uiCtrl in _uiCtrlDic.Values)
        {
            uiCtrl.Uninit();
        }

        base.Uninit();
    }

    public override void Activate()
    {
        base.Activate();

		//autio&voiceのloop削除
		ClientViewConst._soundMgrCtrl.StopAmientAudio2();
        RbResources.Instance.UnloadUnusedAssets();

        // Every child is hidden here; the one matching the battle type is shown later by
        // ActivateAndUpdateAfterMove.
        foreach (var uiCtrl in _uiCtrlDic.Values)
        {
            uiCtrl.Deactivate();
        }
    }

	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{

		base.ActivateAndUpdateAfterMove(uiData);
        
        // Null or any type other than BattleUiData moves to no battle ui.
        var battleUiData = uiData as BattleUiData;
        if (battleUiData == null)
        {
            return;
        }
        // Each battle type shows its child UI first and then starts BGM keyed by that same UiId. A
        // battle type not listed here shows nothing and leaves the current BGM playing.
        switch (battleUiData._battleType) 
        { 
        case BattleType.AcdBattle:
            MoveUi(UiId.Battle_AcdBattleUi, uiData);
            // Reads the first card of the opponent deck, so for AcdBattle that list must hold at
            // least one entry or the index throws.
            var kaizinCardDbId = battleUiData._opponentBattleKaizinCardDeckData._battleKaizinCardCvDataList[0]._battlekaizinCardData._id;
            ClientViewConst._soundMgrCtrl.BgmPlay(UiId.Battle_AcdBattleUi, kaizinCardDbId);
            break;

        case BattleType.BossBattle:
            MoveUi(UiId.Battle_BossBattleUi, uiData);
            ClientViewConst._soundMgrCtrl.BgmPlay(UiId.Battle_BossBattleUi);
            break;

        case BattleType.PvpBattle:
            MoveUi(UiId.Battle_PvpBattleUi, uiData);
            ClientViewConst._soundMgrCtrl.BgmPlay(UiId.Battle_PvpBattleUi);
            break;

        case BattleType.RaidBattle:
            MoveUi(UiId.Battle_RaidBattleUi, uiData);
            ClientViewConst._soundMgrCtrl.BgmPlay(UiId.Battle_RaidBattleUi);
            break;
        }
	}

    public override void Deactivate()
    {
        // Children are hidden and both loop effect sources are stopped before assets are unloaded;
        // the base deactivation runs last.
        foreach (var uiCtrl in _uiCtrlDic.Values)
        {
            uiCtrl.Deactivate();
        }

		ClientViewConst._soundMgrCtrl.StopLoopEffectSound();
        ClientViewConst._soundMgrCtrl.StopLoopEffectSound2();

        RbResources.Instance.UnloadUnusedAssets();

        base.Deactivate();
    }

    public override void Reset()
    {
        base.Reset();
    }

	protected override void InitForTest()
	{
		base.InitForTest();
		Init(null);
        // With null data the call moves to no battle ui.
        ActivateAndUpdateAfterMove(null);
	}
}
