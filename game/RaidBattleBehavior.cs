/*
 * Abstract base for the raid battle strategies the scene switches between. Each subclass binds its
 * retreat handler, sends the enter response to the view and handles battle-result requests through
 * the shared scene.
 */
using System;
using System.Collections.Generic;

public abstract class RaidBattleBehavior
{
    protected RaidBattleScene _raidBattleScene;

    public abstract void UpdateHandler();
    public abstract void SendResEnterRaidBattle( BattleKaizinCardDeckData userDeckData, BattleKaizinCardDeckData opponentDeckData, List<ActionCvData> buffActionCvDataList, int raidBattleDbId, float allOutAttackValue, bool receivedRaidPush );
    public abstract void HandleReqBattleResultEvent( EventArgs eventArgs );

    public RaidBattleBehavior( RaidBattleScene raidBattleScene )
    {
        this._raidBattleScene = raidBattleScene;
    }
}
