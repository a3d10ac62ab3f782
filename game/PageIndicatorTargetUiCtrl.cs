/// <summary>
/// Lets callers ask an implementer for its currently selected index.
/// </summary>
public interface PageIndicatorTargetUiCtrl
{
	int GetSelectedIndex();
}
