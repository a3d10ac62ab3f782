/*
 * Input for the supporter screen: the base card being edited and the owned cards to search. The
 * list is copied into a new list, so later changes to the caller's list do not reach it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SupporterSceneUiData : IUiData {
	public KaizinCardDataCv _baseKaizinCardDataCv { get; private set; }
	public List<KaizinCardDataCv> _kaizinCardEquipDataCvList { get; private set; }

	public SupporterSceneUiData(KaizinCardDataCv kaizinCardDataCv, List<KaizinCardDataCv> kaizinCardEquipDataCvList) {
		_baseKaizinCardDataCv = kaizinCardDataCv;
		_kaizinCardEquipDataCvList = new List<KaizinCardDataCv>();
		_kaizinCardEquipDataCvList.AddRange(kaizinCardEquipDataCvList);
	}
}
