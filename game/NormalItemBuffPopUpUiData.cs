/// <summary>
/// Wraps an item activity status for the buff pop-up. It exposes the status's mission and battle
/// drink arrays as properties that read straight from the wrapped status on every access.
/// </summary>
public class NormalItemBuffPopUpUiData : PopUpUiData
{
    public NormalItemBuffPopUpUiData(Entity.ItemActivityStatus itemActivityStatus)
        : base(UiId.PopUpUi_NormalItemBuffPopUpUi)
    {
        _itemActivityStatus = itemActivityStatus;
    }

    public Entity.ItemActivityStack[] _missionDrinks
    {
        get { return _itemActivityStatus.missionDrinks; }
    }

    public Entity.ItemActivityStack[] _battleDrinks
    {
        get { return _itemActivityStatus.battleDrinks; }
    }

    private Entity.ItemActivityStatus _itemActivityStatus { get; set; }
}
