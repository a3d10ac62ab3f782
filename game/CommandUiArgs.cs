/// <summary>
/// Base of the arguments a command UI hands to its deactivate callback.
/// </summary>
public class CommandUiArgs
{
}
