/*
 * Carries what the material picker needs: the owning scene controller, the base card being trained
 * and the target parts category. It also carries card numbers to preselect.
 */
using System.Collections.Generic;

public class MaterialPartsCardSelectUiData : IUiData
{
	public KaizinCardTrainingSceneUiCtrl _ownedUiCtrl;

	public KaizinCardDataCv _baseKaizinCardDataCv;

	public PartsCategory _targetTrainingPartsCategory;

	/// <summary>
	/// Despite the name, this holds card numbers (long), not positions. The constructor copies them
	/// in, so later changes to the caller's list are not seen here.
	/// </summary>
	public List<long> _selectedMaterialPartsCardIndexList = new List<long>();

	public MaterialPartsCardSelectUiData(KaizinCardTrainingSceneUiCtrl kaizinCardEnhanceSceneUiCtrl, KaizinCardDataCv baseKaizinCardDataCv, PartsCategory targetTrainingPartsCategory, List<long> selectedMaterialPartsCardNoList = null)
	{
		_ownedUiCtrl = kaizinCardEnhanceSceneUiCtrl;
		_baseKaizinCardDataCv = baseKaizinCardDataCv;
		_targetTrainingPartsCategory = targetTrainingPartsCategory;
		if (selectedMaterialPartsCardNoList != null)
		{
			_selectedMaterialPartsCardIndexList.AddRange(selectedMaterialPartsCardNoList);
		}
	}
}
