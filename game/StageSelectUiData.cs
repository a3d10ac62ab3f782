/// <summary>
/// 章・面選択画面のUiData
/// </summary>
public class StageSelectUiData : IUiData
{
	//============================================================
	// Constructors
	//============================================================
	public StageSelectUiData(int areaDbId)
	{
		// The area id is the only data here; StageSelectUiCtrl uses it for the area name, the
		// server stage id list and the stage data list.
		_areaDbId = areaDbId;
	}


	//============================================================
	// Properties
	//============================================================
	public int _areaDbId { get; private set; }
}
