/*
 * Saves a PNG of this camera's view at a fixed resolution to a Screenshots folder beside the data
 * folder. A shot is taken when TakeHiResShot is called or F12 is pressed.
 */
using UnityEngine;
using System.IO;

public class ScreenShotCtrl : MonoBehaviour {

	private bool	takeHiResShot = false;
	public int		resWidth = 720;
	public int		resHeight = 1280;
	
	public void TakeHiResShot()
	{
		takeHiResShot = true;
	}

	void LateUpdate()
	{
		// OR-ing keeps a request set by TakeHiResShot even when F12 isn't down this frame.
		takeHiResShot |= Input.GetKeyDown (KeyCode.F12);
		
		if(takeHiResShot)
		{
			RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
			camera.targetTexture = rt;
			Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
			camera.Render();
			// ReadPixels reads from the active render texture, so rt must be active here; the
			// target and active texture are reset afterwards so the camera draws to the screen
			// again.
			RenderTexture.active = rt;
			screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
			camera.targetTexture = null;
			RenderTexture.active = null;
			Destroy(rt);
			byte[] bytes = screenShot.EncodeToPNG();
			string folder = Application.dataPath + "/../Screenshots";
			if (!Directory.Exists(folder)) {
				Directory.CreateDirectory(folder);
			}
			// The file name carries a timestamp down to the second.
			string filename = string.Format("{0}/KaizinRumble_{1}.png", folder, System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
			File.WriteAllBytes(filename, bytes);
			takeHiResShot = false;
		}
	}
}
