/*
 * Holds one scene event resource row as loaded, with no conversion or behavior.
 */
using static CommonDefine;

public class SceneEventResRecord
{
	public string id;
	public string path;
	public string name;
	public string sceneEventKey;
	public int invokeUi;
}
