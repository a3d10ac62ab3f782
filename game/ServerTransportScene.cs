/*
 * Scene kept under SceneId.ServerTransportScene for server migration requests; its Init and
 * InitHandler only call the Scene versions, so initializing it sets up nothing beyond the base
 * scene state.
 */
using JsonFx.Json;
using static Entity;

/// <summary>
/// サーバー引っ越し用
/// </summary>
public class ServerTransportScene : Scene
{
    public ServerTransportScene(ClientLogic clientLogic) : base(clientLogic, SceneId.ServerTransportScene)
    {
    }

    public override void Init()
    {
        base.Init();
    }

    public override void InitHandler()
    {
        base.InitHandler();
    }

    /// <summary>
    /// サーバー移行開始前チェック要求
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqPrecheckServerMigrationEvent(System.EventArgs eventArgs = null)
    {
    }

    /// <summary>
    /// サーバー移行開始要求
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleReqStartServerMigrationEvent(System.EventArgs eventArgs = null)
    {
    }
}
