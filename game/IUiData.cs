/// <summary>
/// Data a UI receives when it is moved to (MoveUi, ActivateAndUpdateAfterMove); each receiver
/// casts it to its own type.
/// </summary>
public interface IUiData
{
}
