/*
 * Carries the enhance scene controller, the base card and the initially selected material card
 * numbers into the material selection screen.
 */
using System.Collections.Generic;

public class MaterialKaizinCardSelectUiData : IUiData
{
    public KaizinCardEnhanceSceneUiCtrl _kaizinCardEnhanceSceneUiCtrl;
    public KaizinCardDataCv _baseKaizinCardDataCv;
    /// <summary>
    /// Filled by copying the constructor argument, so later changes to the caller's list do not
    /// reach it; null leaves it empty.
    /// </summary>
    public List<long> _selectedMaterialKaizinCardNoList = new List<long>();

    public MaterialKaizinCardSelectUiData(KaizinCardEnhanceSceneUiCtrl kaizinCardEnhanceSceneUiCtrl,
        KaizinCardDataCv baseKaizinCardDataCv,
        List<long> selectedMaterialKaizinCardNoList = null)
    {
        _kaizinCardEnhanceSceneUiCtrl = kaizinCardEnhanceSceneUiCtrl;
        _baseKaizinCardDataCv = baseKaizinCardDataCv;

        if (selectedMaterialKaizinCardNoList != null)
        {
            _selectedMaterialKaizinCardNoList.AddRange(selectedMaterialKaizinCardNoList);
        }
    }
}
