/*
 * Collects one list of battle cards per round. Each AddEnemyDataList call appends a round,
 * wrapping every card with a fixed second argument of 1, so the round count equals the number of
 * calls made.
 */
using System.Collections.Generic;

public class BattleKaizinCardDataTable
{
    private List<List<BattleKaizinCardData>> _battleKaizinCardDataTable;

    public BattleKaizinCardDataTable()
    {
        _battleKaizinCardDataTable = new List<List<BattleKaizinCardData>>();
    }

    public void AddEnemyDataList(List<KaizinCardData> kaizinCardDataList)
    {
        List<BattleKaizinCardData> battleKaizinCardDataList = new List<BattleKaizinCardData>();
        foreach (var kaizinCardData in kaizinCardDataList)
        {
            battleKaizinCardDataList.Add(new BattleKaizinCardData(kaizinCardData, 1));
        }

        _battleKaizinCardDataTable.Add(battleKaizinCardDataList);
    }

    public List<BattleKaizinCardData> GetBattleKaizinCardDataList(int index)
    {
        List<BattleKaizinCardData> battleKaizinCardDataList = null;
        // An index at or past the end returns null instead of throwing; a negative index still
        // throws from the list indexer.
        if (index < _battleKaizinCardDataTable.Count)
        {
            battleKaizinCardDataList = _battleKaizinCardDataTable[index];
        }
        return battleKaizinCardDataList;
    }

    public int GetRoundCount()
    {
        return _battleKaizinCardDataTable.Count;
    }
}
