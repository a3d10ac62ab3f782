/// <summary>
/// An IUiData with no fields or behaviour.
/// </summary>
public class ServerTransportSceneUiData : IUiData {
	public ServerTransportSceneUiData() {
	}
}
