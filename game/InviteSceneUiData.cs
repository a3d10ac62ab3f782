/// <summary>
/// Empty ui data type for the invite scene; it carries no fields.
/// </summary>
public class InviteSceneUiData : IUiData
{
}
