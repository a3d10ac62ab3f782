/// <summary>
/// Holds what the strike confirm popup needs: the DNA set and DNA code database ids, the target's
/// detail data, and the callback run after a successful battle entry response. The base is given
/// the strike confirm UI id.
/// </summary>
public class StrikeConfirmPopUpUiData : PopUpUiData
{
    public int _dnaSetDbId;
    public int _dnaCodeDbId;
    public PvpTargetDetailData _pvpTargetDetailData;
    public StrikeConfirmPopUpUi_ConfirmCbType _confirmCb;

    public StrikeConfirmPopUpUiData(int dnaSetDbId, int dnaCodeDbId,
                               PvpTargetDetailData pvpTargetDetailData, StrikeConfirmPopUpUi_ConfirmCbType confirmCb)
	: base(UiId.PopUpUi_StrikeConfirmUi)
    {
        this._dnaSetDbId = dnaSetDbId;
        this._dnaCodeDbId = dnaCodeDbId;
        this._pvpTargetDetailData = pvpTargetDetailData;
        this._confirmCb = confirmCb;
    }
}
