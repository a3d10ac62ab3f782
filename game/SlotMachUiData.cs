/// <summary>
/// Carries the control mode the slot machine screen switches to when activated.
/// </summary>
public class SlotMachUiData : IUiData {

    public SlotMachControlType _controlType { get; private set; }

    public SlotMachUiData( SlotMachControlType controlType ) {
        _controlType = controlType;
    }
}
