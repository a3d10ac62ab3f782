/*
 * Loads the logic and view constant JSON resources in Awake and flags the run as a scene test.
 * Because Awake runs before any Start, other scripts' Start methods can read these constants.
 */
using UnityEngine;
using JsonFx.Json;
using static Entity;

public class SceneTestClient : MonoBehaviour {

	void Awake()
	{
		RbDebug._isSceneTest = true;
		
		// Holds the path of the ClientLogicConstData resource, despite its name.
		string	clientViewConstDataPath = ResourcesPath.GetDataPath("ClientLogicConstData");
		TextAsset logicTextAsset = RbResources.Instance.Load(clientViewConstDataPath, typeof(TextAsset), false) as TextAsset;
		ClientLogicConst._data = JsonReader.Deserialize<ClientLogicConstData>(logicTextAsset.text);
		
		string	clientViewPath = ResourcesPath.GetDataPath("ClientViewConstData");
		TextAsset	viewTextAsset = RbResources.Instance.Load(clientViewPath, typeof(TextAsset), false) as TextAsset;
		ClientViewConst._data = JsonReader.Deserialize<ClientViewConstData>(viewTextAsset.text);
	}
	
	

}
