/// <summary>
/// Data a UI receives in Init; each receiver casts it to its own type.
/// </summary>
public interface IUiInitData
{
}
