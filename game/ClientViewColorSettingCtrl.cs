/*
 * Holds a set of UI colors that are set on the component in the editor. On Awake it publishes its
 * own instance as ClientViewConst._colorSetting, so other code can read these colors through that
 * static field without a scene reference.
 */
using UnityEngine;

public class ClientViewColorSettingCtrl : MonoBehaviour
{
    public RootUiCtrl _rootUiCtrl;

    public Color _dnaSetPortraitColor;
    public Color _dnaCodeIconColor;
    public Color _missionClearedIconColor;
    public Color _missionClearedBgColor;
    public Color _missionClearedDescBgColor;
    public Color _missionClearedFontColor;
    public Color _stageClearedIconColor;
    public Color _areaClearedIconColor;
    public Color _normalModeSliderColor;
    public Color _feverModeSliderColor;
    public Color _finalModeSliderColor;
    public Color _notEnoughEvolveMaterialColor;
    public Color _misionLockedCardIconColor;
    public Color _disableButtonColor;
    public Color _PeriodBuffTextColor;
    public Color _SlotMatchEffectIcnPassiveColor;

    void Awake()
    {
        // The last instance to run Awake wins; until any Awake runs, the static field is null.
        ClientViewConst._colorSetting = this;
    }
}
