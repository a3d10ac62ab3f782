/*
 * Defines how a deck is split into card sets. The normal behavior walks the card data in order and
 * creates one BattleKaizinCard per entry. Cards are grouped into sets of up to three and appended
 * to the deck's set list. Every card also goes into the deck's flat card list, and each card's max
 * guts is added to the caller's guts total.
 */
using System.Collections.Generic;

public abstract class BattleKaizinCardDeckBehavior
{
    protected BattleKaizinCardDeck _battleKaizinCardDeck;

    public BattleKaizinCardDeckBehavior(BattleKaizinCardDeck deck)
    {
        _battleKaizinCardDeck = deck;
    }
    public abstract void Init(BattleKaizinCardDeck battleKaizinCardDeck, List<BattleKaizinCardData> battleKaizinCardDataList, ref List<ActionCvData> buffCvDataList, ref int totalGuts);
}

public class NormalKaizinCardDeckBehavior : BattleKaizinCardDeckBehavior
{
    public NormalKaizinCardDeckBehavior(BattleKaizinCardDeck deck) : base(deck)
    {
    }

    public override void Init(BattleKaizinCardDeck battleKaizinCardDeck, List<BattleKaizinCardData> battleKaizinCardDataList, ref List<ActionCvData> buffCvDataList, ref int totalGuts)
    {
        // Position of the next card within its set. It is reset to 0 whenever a set closes.
        int num = 0;
        // Index of the set the next card belongs to. It goes up by one each time a set closes.
        int deckSetId = 0;
        List<BattleKaizinCard> list = new List<BattleKaizinCard>();
        for (int i = 0; i < battleKaizinCardDataList.Count; i++)
        {
            BattleKaizinCardData battleKaizinCardData = battleKaizinCardDataList[i];
            // Accumulates into the caller's total by reference. An empty data list leaves the
            // total and both deck lists unchanged.
            totalGuts += battleKaizinCardData._maxGuts;
            BattleKaizinCard item = new BattleKaizinCard(battleKaizinCardDeck, battleKaizinCardData, num, deckSetId);
            if (num != -1)
            {
                num++;
            }
            list.Add(item);
            // Closes a set at three cards or at the last entry. Example: 7 cards get positions
            // 0,1,2,0,1,2,0 and set ids 0,0,0,1,1,1,2, forming sets of 3, 3 and 1.
            if (list.Count == 3 || i == battleKaizinCardDataList.Count - 1)
            {
                BattleKaizinCardSet battleKaizinCardSet = new BattleKaizinCardSet(list);
                battleKaizinCardDeck._battleKaizinCardSetList.Add(battleKaizinCardSet);
                num = 0;
                // Clearing is allowed here because BattleKaizinCardSet copied the cards into its
                // own list.
                list.Clear();
                deckSetId++;
            }
            battleKaizinCardDeck._deckKaizinCardList.Add(item);
        }
    }
}
