/*
 * Plays the hero_special_attack effect with the illustration of the enemy behind the first card in
 * this deck, ending once the checker reports StartNext for all recorded effects.
 */
using UnityEngine;

public class EnemySlotPatternAni : Ani {

    private KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;
    private SfxContainer _sfxContainer;

    public EnemySlotPatternAni(KaizinCardDeckUiCtrl deckUiCtrl) : base(AniType.Normal) {

        _kaizinCardDeckUiCtrl = deckUiCtrl;

    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);

        _sfxContainer = SfxManager.instance.LoadSfxBySfxId("hero_special_attack", SfxEventCb);

        // Only the first card of the deck's card list is used; its _id is looked up in the enemy
        // database to find the illustration path.
        BattleKaizinCardCvData opponentCardCvData = _kaizinCardDeckUiCtrl._battleKaizinCardDeckData._battleKaizinCardCvDataList[0];
        EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData(opponentCardCvData._battlekaizinCardData._id);
        Texture2D illustTexture = RbResources.Instance.Load(enemyDbData.illustBattlePath, typeof(Texture2D)) as Texture2D;
        // The loaded texture is wrapped in a material and set into the effect's Hero slot.
        Material mat = ClientCommonFunc.CreateTransparentColoresMaterial(illustTexture);
        _sfxContainer.SetResourceSlot("Hero", mat);
    }

    public override void Stop() {
    }

    protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName) {

        _sfxEventChecker.UpdateSfxEventType(cont.GetInstanceID(), eventType);

        switch (eventType) {

            case SfxEventType.StartNext:

                if (_sfxEventChecker.IsAllStartNextSfxEventType()) {
                    End();
                }

                break;

        }
    }

}
