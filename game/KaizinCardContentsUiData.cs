/*
 * Data for one sort button: a caption id passed to the base, paired with the sort method that the
 * button applies.
 */
using UnityEngine;

public class KaizinCardContentsUiData : ButtonContentsUiData
{
	public KaizinCardContentsUiData(KaizinCardSortMethod kaizinCardSortMethod, string capId) : base(capId, true)
	{
		_kaizinCardSortMethod = kaizinCardSortMethod;
	}

	public KaizinCardSortMethod _kaizinCardSortMethod {
		get;
		private set;
	}

}
