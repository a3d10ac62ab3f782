/// <summary>
/// Carries the world number that an area select child page loads its areas for.
/// </summary>
public class AreaSelectChildUiData : IUiData
{
	public int _worldNo {get; set; }
	
	public AreaSelectChildUiData(int worldNo)
	{
		_worldNo = worldNo;
	}
}
