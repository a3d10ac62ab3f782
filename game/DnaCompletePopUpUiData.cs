/// <summary>
/// Carries the completed DNA set and the resulting Kaizin card for the DNA completion pop-up, whose
/// UI id is fixed.
/// </summary>
public class DnaCompletePopUpUiData : PopUpUiData
{
    public DnaSetCvData _dnaSetCvData { get; private set; }
    public KaizinCardDataCv _kaizinCardDataCv { get; private set; }

    public DnaCompletePopUpUiData(DnaSetCvData dnaSetCvData, KaizinCardDataCv kaizinCardDataCv) :
        base(UiId.PopUpUi_DnaCompletePopUpUi, false)
    {
        _dnaSetCvData = dnaSetCvData;
        _kaizinCardDataCv = kaizinCardDataCv;
    }
}
