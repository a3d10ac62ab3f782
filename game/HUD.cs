/*
 * Counts frames in one-second windows and, at the end of each window, shows the count as FPS and
 * the summed draw calls of all UI panels. The frame-rate settings labels are refreshed every
 * frame.
 */
using UnityEngine;

public class HUD : UiCtrl {
	private float	timeA;
	private int		fps;
	private int		drawCalls;
	
	public UILabel	fpsLb;
	public UILabel	drawCallLb;
	public UILabel	frameRateVariationLb;
	public UILabel	targetFrameRateLb;
	
	public override void Activate ()
	{
		base.Activate ();
		// Restarts the window on activation so time spent inactive isn't counted.
		timeA = Time.timeSinceLevelLoad;
	}
	
	public override void Deactivate ()
	{
		base.Deactivate ();
	}
	
	void Update()
	{
		// Frames within a second of timeA are counted; the first later frame closes the window and
		// is not counted itself.
		if(Time.timeSinceLevelLoad - timeA <= 1)
		{
			fps++;

		}
		else
		{
			timeA = Time.timeSinceLevelLoad;
			fpsLb.text = "FPS : " + fps.ToString();
			fps = 0;
			// The scene-wide panel search runs only once per window, not every frame.
			UIPanel[] _panels = FindObjectsOfType(typeof(UIPanel)) as UIPanel[];
			for(int i=0;i<_panels.Length;i++){
				drawCalls += _panels[i].drawCalls.size;
			}
			drawCallLb.text = "Draw Calls : " + drawCalls.ToString();
			drawCalls = 0;
		}
		frameRateVariationLb.text = ClientViewConst._setupData._isFrameRateVariation.ToString();
		targetFrameRateLb.text = Application.targetFrameRate.ToString();
	}
}
