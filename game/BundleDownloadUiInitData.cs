/// <summary>
/// Carries the root UI controller, fixed at construction, for the download screen.
/// </summary>
public class BundleDownloadUiInitData : IUiInitData
{
    public BundleDownloadUiInitData(RootUiCtrl rootUiCtrl)
    {
        _rootUiCtrl = rootUiCtrl;
    }

    public RootUiCtrl _rootUiCtrl { get; private set; }
}
