/// <summary>
/// A lazily created singleton that owns a ClientLogicCtrl built in its private constructor.
/// SetClientLogic stores the given ClientLogic on that controller, and two static fields hold
/// shared UI controller references.
/// </summary>
public class ClCvCommonInterface
{
    private static ClCvCommonInterface _instance;
    public ClientLogicCtrl _clCtrl;
    public static SceneEventUiNewCtrl _sceneEvtUiCtrl;    
    public static RootUiCtrl _rootUiCtrl;

    private ClCvCommonInterface()
    {
        _clCtrl = new ClientLogicCtrl();
    }
    
    public static ClCvCommonInterface Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ClCvCommonInterface();
            }
            return _instance;
        }
    }

    public void SetClientLogic(ClientLogic clientLogic)
    {
        _clCtrl._clientLogic = clientLogic;
    }    
}
