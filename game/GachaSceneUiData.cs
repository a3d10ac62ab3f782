using UnityEngine;
/// <summary>
/// Chooses which draw screen opens first when the scene is entered.
/// </summary>
public class GachaSceneUiData : IUiData
{ // class start

	// 初期表示する子ゲームパート
	public UiId _initChildUiId { get; private set; }

	public IUiData _childUiData;

	public GachaSceneUiData( UiId initChildUiId, IUiData childUiData = null )
	{ // constructor start
	
		_initChildUiId = initChildUiId;
        _childUiData = childUiData;
	
	} // constructor end

} // class end
