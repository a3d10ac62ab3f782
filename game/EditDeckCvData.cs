/*
 * Carries a deck name, player level and a private copy of the card list for deck editing, with no
 * index, current-deck flag or rename method.
 */
using System.Collections.Generic;

public class EditDeckCvData
{
	public EditDeckCvData(
		string deckName,
		int playerLv,
		List<KaizinCardDataCv> kaizinCardDataCvList)
	{
		_deckName = deckName;
		_playerLv = playerLv;
		_kaizinCardDataCvList = new List<KaizinCardDataCv>();
		_kaizinCardDataCvList.AddRange(kaizinCardDataCvList);
	}

	public string _deckName { get; private set; }
	public int _playerLv { get; private set; }
	public List<KaizinCardDataCv> _kaizinCardDataCvList { get; private set; }
}
