/*
 * Holds one deck for display: its index, name, player level, its own list of card data and whether
 * it is the current deck. Only the name can change after construction, through ChangeDeckName.
 */
using System.Collections.Generic;
using static Entity;

public class DeckCvData
{
	public DeckCvData(
		int deckIndex,
		string curDeckName,
		int playerLv,
		List<KaizinCardDataCv> kaizinCardDataCvList,
		bool isCurDeck)
	{
		_deckIndex = deckIndex;
		_deckName = curDeckName;
		_playerLv = playerLv;
		// Copying into a new list means later adds or removes on the caller's list do not affect
		// this deck. The card objects themselves are still shared, and a null argument makes
		// AddRange throw.
		_kaizinCardDataCvList = new List<KaizinCardDataCv>();
		_kaizinCardDataCvList.AddRange(kaizinCardDataCvList);
		_isCurDeck = isCurDeck;
	}

	public int _deckIndex { get; private set; }
	public string _deckName { get; private set; }
	public int _playerLv { get; private set; }
	public List<KaizinCardDataCv> _kaizinCardDataCvList { get; private set; }
	public bool _isCurDeck { get; private set; }

	/// <summary>
	/// The only mutator. The name is not checked for null or length.
	/// </summary>
	public void ChangeDeckName(string deckName)
	{
		_deckName = deckName;
	}
}
