/*
 * Carries the Kaizin card that the equip-parts scene opens with.
 */
using UnityEngine;

public class KaizinCardEquipPartsSceneUiData : IUiData {
	public KaizinCardDataCv _kaizinCardDataCv;

	public KaizinCardEquipPartsSceneUiData(KaizinCardDataCv kaizinCardDataCv) {
		_kaizinCardDataCv = kaizinCardDataCv;
	}
}
