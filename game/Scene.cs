/*
 * Base scene holding the ClientLogic and scene id; Init runs InitHandler, the hook subclasses
 * override to register their ClCvEventMgr handlers.
 */
using System.Collections.Generic;

public class Scene
{
    public SceneId _sceneId { get; private set; }
    public ClientLogic _clientLogic { get; private set; }
    protected Dictionary<SceneId, Scene> _sceneDic = new Dictionary<SceneId, Scene>();

    public Scene(ClientLogic clientLogic, SceneId sceneId)
    {
        this._clientLogic = clientLogic;
        this._sceneId = sceneId;
    }

    public virtual void Init()
    {
        this.InitHandler();
    }

    public virtual void InitHandler()
    {

    }

    public virtual Scene GetScene(SceneId sceneId)
    {
        // Scenes that do not override this return null.
        return null;
    }
}
