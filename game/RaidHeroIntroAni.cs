/*
 * Plays the RaidModeStart intro with the raid's enemy illustration set into the effect's boss
 * slot, ending when the effect is destroyed or when Stop unloads it.
 */
using UnityEngine;

public class RaidHeroIntroAni : Ani {

    private SfxContainer _raidHeroIntroSfx;
    private int _raidDbId = -1;

    public RaidHeroIntroAni(int raidDbId) : base(AniType.RaidHeroIntro) {

        _raidDbId = raidDbId;

    }

    public override void Start (CallbackType endCb) {

        base.Start(endCb);

        _raidHeroIntroSfx = SfxManager.instance.LoadSfxBySfxId("RaidModeStart", SfxEventCb);

        // The raid's enemy ID leads to the enemy's battle illustration, which is loaded as a
        // texture and wrapped in a material.
        RaidDbData raidDbData = RaidDbMgr.Instance.GetRaidDbData(_raidDbId);
        EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData(raidDbData._enemyDbId);
        Texture2D tex = RbResources.Instance.Load(enemyDbData.illustBattlePath, typeof(Texture2D)) as Texture2D;
        Material mat = ClientCommonFunc.CreateTransparentColoresMaterial(tex);

        _raidHeroIntroSfx.SetResourceSlot("boss", mat);

    }
    
    public override void Stop () {

        // The null check and reset let Stop run after the effect has already been unloaded.
        if (_raidHeroIntroSfx != null) {
            SfxManager.instance.UnloadSfx(_raidHeroIntroSfx);
            _raidHeroIntroSfx = null;
        }

        End();

    }
    
    protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName) {
        
        switch (eventType) {
            
        case SfxEventType.Destroy:
            
            End();
            
            break;

        }
        
    }

}
