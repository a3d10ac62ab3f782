/*
 * Carries what a battle screen is opened with: the battle type, both decks, buff actions and the
 * starting all-out gauge value.
 */
using System.Collections.Generic;

// バトル画面のデータ。
public abstract class BattleUiData : IUiData {
    public BattleKaizinCardDeckData _userBattleKaizinCardDeckData { get; private set; }
    public BattleKaizinCardDeckData _opponentBattleKaizinCardDeckData { get; private set; }
    public List<ActionCvData> _buffActionCvDataList { get; private set; }
    /// <summary>
    /// Starting gauge value, shown by StartBattle; 1 or more makes the button ready.
    /// </summary>
    public float _allOutAttackValue { get; private set; }

    public BattleType _battleType;
    /// <summary>
    /// Not set by the constructor.
    /// </summary>
    public SlotMachControlType _controlType;

    public BattleUiData (BattleType battleType, BattleKaizinCardDeckData userBattleKaizinCardDeckData, BattleKaizinCardDeckData opponentBattleKaizinCardDeckData, List<ActionCvData> buffActionCvDataList, float allOutAttackValue) {
        this._battleType = battleType;
        this._userBattleKaizinCardDeckData = userBattleKaizinCardDeckData;
        this._opponentBattleKaizinCardDeckData = opponentBattleKaizinCardDeckData;
        this._buffActionCvDataList = buffActionCvDataList;
        this._allOutAttackValue = allOutAttackValue;
    }
}
