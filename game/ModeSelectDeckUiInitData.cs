/*
 * Holds the deck list, kept by reference, and the page index the picker opens on.
 */
using System.Collections.Generic;

public class ModeSelectDeckUiInitData : IUiInitData
{
	public List<DeckCvData> _deckCvDataList { get; private set; }
	public int _firstIdx;

	public ModeSelectDeckUiInitData(List<DeckCvData> deckCvDataList, int firstIdx)
    {
		_firstIdx = firstIdx;
		_deckCvDataList = deckCvDataList;
	}
}
