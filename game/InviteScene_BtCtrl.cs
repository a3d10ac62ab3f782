/// <summary>
/// Base for invite scene buttons; holds the plugin that carries out their actions.
/// </summary>
public class InviteScene_BtCtrl : UiCtrl
{
	public InviteScene_Native_Plugin _plugin = null;
}
