/// <summary>
/// Empty init data for the title scene UI; it carries no fields.
/// </summary>
public class TitleSceneUiData : IUiInitData
{
}
