/*
 * Data for one material tile, fixed after construction: its grid index, its card, whether it is
 * the base card being enhanced and whether it is already selected.
 */
using UnityEngine;

public class MaterialKaizinCardItemUiData : IUiData
{
	public MaterialKaizinCardItemUiData(int index, KaizinCardDataCv kaizinCardDataCv, bool isBaseKaizinCard, bool isSelectedMaterialKaizinCard)
	{
		_index = index;
		_kaizinCardDataCv = kaizinCardDataCv;
		_isBaseKaizinCard = isBaseKaizinCard;
		_isSelectedMaterialKaizinCard = isSelectedMaterialKaizinCard;
	}

	public int _index {
		get;
		private set;
	}

	public KaizinCardDataCv _kaizinCardDataCv {
		get;
		private set;
	}

	public bool _isBaseKaizinCard {
		get;
		private set;
	}

	public bool _isSelectedMaterialKaizinCard {
		get;
		private set;
	}
}
