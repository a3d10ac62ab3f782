/*
 * Holds inspector-assigned references to the slot machine's scene parts: lamps, bumpers, reels,
 * stop buttons, lever sprites, animations, a hover atlas, and colour and curve assets. Its Start
 * and Update are empty, so the component does no work of its own.
 */
using GimmickSystem;
using UnityEngine;

public class GimmickFacility : MonoBehaviour
{
	public bool isBattleUi=false;
    /// <summary>
    /// Lamp colour tables per mission level and action, built by GimmickColorSetting.ResetColors.
    /// </summary>
    public GimmickColorSetting colorSetting = null;
    public AnimationCurveAsset defaultAnimCurve = null;
    public AnimationCurveAsset flashOnceAnimCurve = null;
    public AnimationCurveAsset flashTrippleAnimCurve = null;
    public AnimationCurveAsset waveAnimCurve = null;

    public GameObject topEyeLampPivotL = null;
    public GameObject topEyeLampPivotR = null;
    public GameObject bumperRearPivotL = null;
    public GameObject bumperRearPivotR = null;

    public GameObject bumperFrontPivotL = null;
    public GameObject bumperFrontPivotR = null;

    /// <summary>
    /// Two widgets per eye lamp side.
    /// </summary>
    public UIWidget[] topEyeLampL = new UIWidget[2];
    public UIWidget[] topEyeLampR = new UIWidget[2];

    public UIWidget bumperBackLampL1 = null;
    public UIWidget bumperBackLampL2 = null;
    public UIWidget bumperBackLampR1 = null;
    public UIWidget bumperBackLampR2 = null;

    public UIWidget bumperLampL1 = null;
    public UIWidget bumperLampL2 = null;
    public UIWidget bumperLampL3 = null;
    public UIWidget bumperLampL4 = null;
    public UIWidget bumperLampR1 = null;
    public UIWidget bumperLampR2 = null;
    public UIWidget bumperLampR3 = null;
    public UIWidget bumperLampR4 = null;
    public Animation bumperAnimObject = null;
    public Animation screenDoorAnimObject = null;

    public UIWidget feverModeLamp = null;
    public UIWidget ceilingStateLamp = null;

    /// <summary>
    /// Three entries each, one per reel; pivots, screens and stop buttons are sized to match.
    /// </summary>
    public UIReel[]      reels = new UIReel[3];
    public GameObject[]  reelPivots0 = new GameObject[3];
    public GameObject[]  reelPivots1 = new GameObject[3];
    public GameObject[]  reelPivots2 = new GameObject[3];
    public UIWidget[]    reelScreen = new UIWidget[3];
    public UIWidget[]    stopButtons = new UIWidget[3];
    public GameObject reelSideLampPivotL = null;
    public GameObject reelSideLampPivotR = null;
    public UIWidget reelSideLampL = null;
    public UIWidget reelSideLampR = null;
    public UIWidget reelSideBackLampL = null;
    public UIWidget reelSideBackLampR = null;

    public UIAtlas slotAtlasHoverAsset = null;

    public UIWidget leverUp = null;
    public UIWidget leverDown = null;

	void Start() {
    }

	void Update() {

    }
}
