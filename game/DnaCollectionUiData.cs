/*
 * Carries the DNA collection data the DNA info page hands to its lists.
 */
using UnityEngine;

public class DnaCollectionUiData : IUiData {
	public DnaCvData _dnaCvData
	{
		get;
		private set;
	}
	public DnaCollectionUiData(DnaCvData dnaCvData)
	{
		_dnaCvData = dnaCvData;
	}
}
