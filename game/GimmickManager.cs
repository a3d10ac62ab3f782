/*
 * Drives the visual gimmicks of a slot-machine cabinet: common and reel-side lamps, bumper poses,
 * the lever, the screen door, level and ceiling lamps, and highlight sprites over a 3x3 reel grid.
 * Callers first pass a GimmickFacility through InitializeForMission or InitializeForBattle, then
 * send GimmickAction values through DoAction. _InternalDoAction keeps maximum-mode, sign and
 * battle flags that filter later actions, then picks a lamp action and a bumper pose. Update
 * advances the lamp animation timer each frame, recolours lamps from the facility's colour
 * settings and curves, pulses the hover sprites, counts down a pending hover clear and fades the
 * reel screens. Reel highlights are [reel][row] matrices in which positive cells spawn sprites and
 * -1 keeps a reel's screen on, and a singleton is found or created on demand through instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// With ExecuteInEditMode, Update also runs outside play mode, and then it takes its frame step
/// from SfxManager.s_timeDeltaInEditMode instead of Time.deltaTime.
/// </summary>
[ExecuteInEditMode]
public class GimmickManager : MonoBehaviour
{
    //-----------------------------------------------------------------
    // static functions & fields
    //-----------------------------------------------------------------
    #region -- static --

    private static GimmickManager	s_instance = null;
    #endregion -- static --

    //-----------------------------------------------------------------
    // fields
    //-----------------------------------------------------------------
    #region -- field --


    [NonSerialized]
    public GimmickFacility m_facility;

    /// <summary>
    /// Indexes the per-level colour tables (defaultLampColors, reelSideLampColors,
    /// GetActionLampColors). Only SetMissionLevel stores it; InitializeForMission passes its level
    /// to the level lamp and leaves this field unchanged.
    /// </summary>
    [NonSerialized]
    public int m_missionLevel;

    /// <summary>
    /// Seconds since the current common lamp action began. _SetCommonLampAction resets it to zero,
    /// and _UpdateCommonLampColor advances it as the time at which the lamp curve is sampled.
    /// </summary>
    float m_commonLampTimer;

    /// <summary>
    /// While true, _InternalDoAction drops every action except MaximumModeEnd and Default, though
    /// only after the lever and the delayed-clear steps have already run.
    /// </summary>
    bool m_isOnMaximumMode = false;
    /// <summary>
    /// While true, the bumpers are forced to FullStand and their four pivots are hidden.
    /// </summary>
    bool m_isOnBattle = false;
    /// <summary>
    /// Set by SignSmall through SignBig. Any other action that passes the filters clears it. While
    /// it is set, actions above Default and up to TwoMatch are dropped.
    /// </summary>
    bool m_isOnSign = false;
    /// <summary>
    /// True only after InitializeForMission. Bumper sfx are loaded only while it holds.
    /// </summary>
    bool m_isMissionUI = false;

    /// <summary>
    /// Hide means no highlights. Both Show and ShowFlash fade the reel screens in. Only ShowFlash
    /// pulses the sprites and lets the delayed clear count down.
    /// </summary>
    HoverMode m_reelHoverMode = HoverMode.Hide;
    /// <summary>
    /// Seconds left before Update clears the highlights; zero means no clear is pending. It only
    /// decreases while the mode is ShowFlash.
    /// </summary>
    float m_reelHoverClearTimeout = 0f;

    /// <summary>
    /// A 0..1 factor that moves 6 per second, so a full fade takes about 0.17 s. Each reel screen's
    /// alpha is 0.5 times this factor.
    /// </summary>
    float m_currReelScreenAlphaFactor = 0f;

    //----------------------------------------------------------------

    // 共通ランプの動作
    [NonSerialized]
    [HideInInspector]
    public GimmickSystem.LampAction             m_commonLampAction;  

    /// リール横ランプの動作
    [NonSerialized]
    [HideInInspector]
    public GimmickSystem.LampAction             m_reelSideLampState;

    // 先っぽバンパー姿勢
    [NonSerialized]
    [HideInInspector]
    public GimmickSystem.BumperPoseType         m_bumperPose;

    // 黒幕の上下動
    [NonSerialized]
    [HideInInspector]
    public GimmickSystem.ScreenDoorState        m_screenDoorState;
    
    /// <summary>
    /// Holds [reel][row] focus values. _SetReelHoverMatrix stores the caller's array by reference,
    /// so _ClearReelHoverMatrix zeroes that same array.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public int[][]                              m_reelFocusMatrix   =  new int[][] { new int[3], new int[3], new int[3], }; 
    
    /// <summary>
    /// First hover sprite for each cell, tinted each frame by the flash pulse.
    /// </summary>
    [NonSerialized]
    UIWidget[][]                                m_reelHoverWidgets  =  new UIWidget[][] { new UIWidget[3], new UIWidget[3], new UIWidget[3], }; 
    /// <summary>
    /// Second sprite for each cell. It is an overlay that fades out and grows after it is created.
    /// </summary>
    UIWidget[][]                                m_reelHoverWidgets2 =  new UIWidget[][] { new UIWidget[3], new UIWidget[3], new UIWidget[3], }; 
    /// <summary>
    /// Set to 1 whenever a sprite pair is created and decays at 5 per second, so the overlay fades
    /// within about 0.2 s.
    /// </summary>
    float                                       m_hoverFlashAlpha = 0;

    /// <summary>
    /// Two sfx slots: index 0 uses the left pivots and index 1 the right pivots.
    /// </summary>
    GimmickSystem.GimmickSfxSet[]               m_loadedSfxes = new GimmickSystem.GimmickSfxSet[]{
        new GimmickSystem.GimmickSfxSet(),
        new GimmickSystem.GimmickSfxSet(),
    };
    #endregion -- field --

    //-----------------------------------------------------------------
    // property
    //-----------------------------------------------------------------
    #region -- property --
    
    class CommonLampActionParam
    {
        /// <summary>
        /// Colour for the common back lamps.
        /// </summary>
        public Color    backColor   = Color.clear;
        /// <summary>
        /// Colour for the reel-side back lamps. For non-default actions it is taken from the colour
        /// definition's foreColor.
        /// </summary>
        public Color    backColorForRS   = Color.clear;

        /// <summary>
        /// Colour applied to the front lamps each frame. It stays clear for the Default action.
        /// </summary>
        public Color    foreColor   = Color.clear;
        /// <summary>
        /// Curve that drives the alpha. When null, the colours stay static.
        /// </summary>
        public AnimationCurveAsset anim = null;

        /// <summary>
        /// Action to be stored back by the caller. It becomes Default once a non-looping curve has
        /// ended.
        /// </summary>
        public GimmickSystem.LampAction  newAction;
    };

    #endregion -- property --

    //-----------------------------------------------------------------
    // public methods
    //-----------------------------------------------------------------
    #region -- public methods --


    /// <summary>
    /// ミッション開始時に呼び出される
    /// </summary>
    public void InitializeForMission(GimmickFacility fac, int level, bool isOnMaxMode, int signType, float ceilingRate)
    {
        // Clears old sprites and sfx first. _Initialize then resets the flags and lamps and snaps
        // the bumper to Default. All of this acts on the facility from the previous session,
        // because m_facility is replaced only afterwards.
        _DestroyResources();
        _ClearReelHoverMatrix();
        _Initialize();        

        m_facility = fac;
        m_isMissionUI = true;
        m_isOnBattle = false;

        m_isOnMaximumMode = false;

        m_currReelScreenAlphaFactor = 0f;
        // _ClearReelHoverMatrix returns early when the mode is already Hide, so the mode is set
        // here explicitly as well.
        m_reelHoverMode = HoverMode.Hide;

        // Maximum mode takes precedence over signType. signType 1, 2 and 3 map to SignSmall,
        // SignBattle and SignBig, and 0 or any other value gives Default. For example, signType 2
        // sends SignBattle, which sets m_isOnSign and the Wave pose.
        if (isOnMaxMode)
        {
            DoAction(GimmickAction.MaximumModeBegin);
        }
        else if (signType != 0)
        {
            switch (signType)
            {
            case 1:  DoAction(GimmickAction.SignSmall);  break;
            case 2:  DoAction(GimmickAction.SignBattle);  break;
            case 3:  DoAction(GimmickAction.SignBig);  break;
            default: DoAction(GimmickAction.Default); break;
            }
        }
        else
        {
            DoAction(GimmickAction.Default);
        }

        // These calls run after the new facility is assigned, so the ceiling and level lamps of
        // this facility get coloured. SetCeilingRateOf777 clamps the rate to 0..1.
        SetCeilingRateOf777(ceilingRate);
        _RefreshReelSideLamp();
        _SetLevelLamp(level);

        
        // Pressing the lever hides leverUp, but only when the facility has both lever objects.
        _SetLeverState(true);
    }

    /// <summary>
    /// バトル開始時に呼び出される
    /// </summary>
    public void InitializeForBattle(GimmickFacility fac)
    {
        // Unlike the mission path, this does not call _Initialize or clear the highlight matrix.
        // Because m_isMissionUI is false, bumper sfx are not loaded. The Default action below also
        // clears m_isOnSign.
        _DestroyResources();

        m_facility = fac;
        m_isMissionUI = false;
        m_isOnBattle = false;

        m_isOnMaximumMode = false;

        m_currReelScreenAlphaFactor = 0f;

        DoAction(GimmickAction.Default);
        _RefreshReelSideLamp();

        _SetLeverState(true);
    }

    /// <summary>
    /// ギミクシステムの動作命令
    /// </summary>
    public void DoAction(GimmickAction action)
    {
        _InternalDoAction(action);
    }

    

    /// <summary>
    /// 表示中のリールハイライトをクリアします。timeout指定時はそのタイムアウト秒を経過すると勝手にクリアされます。
    /// </summary>
    public void ClearReelHoverMatrix(float timeout = 0f)
    {
        // When nothing is shown, no timeout is stored either.
        if (m_reelHoverMode == HoverMode.Hide) return;

        // A zero timeout clears at once. Otherwise Update counts the timeout down, but only while
        // the mode is ShowFlash, so in Show mode the delayed clear waits.
        if (timeout == 0f)
        {
            _ClearReelHoverMatrix();
        }
        else
        {
            m_reelHoverClearTimeout = timeout;
        }
    }

    private void _ChangeReelHoverMode(HoverMode newMode)
    {
        if (m_reelHoverMode == newMode)
        {
            return;
        }

        m_reelHoverMode = newMode;
    }

    /// <summary>
    /// 各リールが全止した時に子役の表示(強調表示)
    /// </summary>
    public void HighlightSlotOnFinalStop(SlotMatchLineType slotMatchLine, List<SlotIdData> slotIdDataList)
    {
        string log;
        
        log = "HighlightSlotOnFinalStop() ["+slotMatchLine+"] ";
        
        if (slotMatchLine != SlotMatchLineType.Invalid)
        {
            for (int i = 0 ; i < slotIdDataList.Count ; ++i)
            {
                log += " - " + slotIdDataList[i]._slotId;
            }
        }
        
        // Highlights need the facility's reels and pivots.
        if (m_facility == null) return;

        // Laid out as [reel][row], with row 0 upper, 1 center and 2 lower, matching the switch
        // below.
        int[][] matrix = new int[][]
        {
            new int[3],
            new int[3],
            new int[3],
        };
        // On a miss, an all-zero matrix creates no sprites, but forceShowScreen keeps all three
        // reel screens active and the mode becomes Show.
        if (slotMatchLine == SlotMatchLineType.Invalid)
        {
            // はずれ
            _SetReelHoverMatrix(matrix, new bool[]{true, true, true});
            _ChangeReelHoverMode(HoverMode.Show);
            
            return;            
        }
        
        int[] ids = new int[]{-1,-1,-1};
        for (int i = 0 ; i < slotIdDataList.Count ; ++i)
        {
            ids[i] = slotIdDataList[i]._slotId;
        }
        

        // あり

        for (int i = 0 ; i < slotIdDataList.Count ; ++i)
        {
            var slotIdData = slotIdDataList[i];
            int mod = 1;
            switch (slotMatchLine)
            {
            case SlotMatchLineType.Upper:      matrix[slotIdData._battleSlotIndex][0] = mod; break;
            case SlotMatchLineType.Center:     matrix[slotIdData._battleSlotIndex][1] = mod; break;
            case SlotMatchLineType.Lower:      matrix[slotIdData._battleSlotIndex][2] = mod; break;
            case SlotMatchLineType.DiagonalAsc:matrix[slotIdData._battleSlotIndex][2 - slotIdData._battleSlotIndex] = mod; break;
            case SlotMatchLineType.DiagonalDsc:matrix[slotIdData._battleSlotIndex][slotIdData._battleSlotIndex] = mod; break;
            }
        }

        // ShowFlash is set before the matrix is applied. _SetReelHoverMatrix leaves the mode
        // unchanged here because testBlackScreen is false.
        _ChangeReelHoverMode(HoverMode.ShowFlash);

        _SetReelHoverMatrix(matrix);
    }

    /// <summary>
    /// 各リールの停止中に、該当しそうな子役の表示(強調表示)
    /// </summary>
    public void HighlightSlotOnMidStop(int countStopped, bool[] stoppedReels)
    {
        if (m_facility == null) return;
        // Once a final-stop flash is showing, mid-stop hints do not overwrite it.
        if (m_reelHoverMode == HoverMode.ShowFlash) return;
        
        // refValues[reel][row] holds the symbol ids of the three visible cells. Reels still
        // animating stay 0, which _CheckLineMatch treats as no symbol.
        int[][] refValues = new int[][] { new int[3], new int[3], new int[3], };
        int[][] matrix = new int[][] { new int[3], new int[3], new int[3], };
        for (int i = 0; i < 3; i++)
        {
            UIReel reel = m_facility.reels[i];
            ReelUiCtrl reelUiCtrl = reel.GetComponent<ReelUiCtrl>();
            if (reelUiCtrl._isPlayingAni) continue;

            for (int j = -1; j <=1 ; j++)
            {
                // When j is -1, row 0 reads cell finalCellIndex+1. When j is 0, row 1 reads
                // finalCellIndex. When j is 1, row 2 reads finalCellIndex-1. Adding Length keeps
                // the index non-negative before the modulo. For example, with Length 20 and
                // finalCellIndex 0, rows 0 to 2 read cells 1, 0 and 19.
                refValues[i][ j+1 ] = reelUiCtrl._mappedSlotIdInfo[
                    (reel.m_finalCellIndex + reelUiCtrl._mappedSlotIdInfo.Length - j) % reelUiCtrl._mappedSlotIdInfo.Length
                ];
            }
        }

        const int STOPONLY = -1;

        // This runs only when exactly two reels have stopped. It tests the upper, center and lower
        // lines, then the two diagonals, and the && chain stops at the first three-symbol match.
        // Pair matches return false, so every line is still checked.
        if (countStopped == 2 &&
            !_CheckLineMatch(matrix, refValues, 0, 0, 0) &&
            !_CheckLineMatch(matrix, refValues, 1, 1, 1) &&
            !_CheckLineMatch(matrix, refValues, 2, 2, 2) &&
            !_CheckLineMatch(matrix, refValues, 0, 1, 2))
        {
            _CheckLineMatch(matrix, refValues, 2, 1, 0);
        }


        // はずれ
        for (int i = 0; i < 3; i++)
        {
            // For each stopped reel whose top cell is not highlighted, the top cell becomes -1,
            // which keeps that reel's screen on without a sprite. The mode is set inside this
            // loop, so with no stopped reels it stays unchanged.
            if (!stoppedReels[i]) continue;

            if (matrix[i][0] == 0)
            {
                matrix[i][0] = STOPONLY;
            }
            _ChangeReelHoverMode(((countStopped == 3) ? HoverMode.ShowFlash : HoverMode.Show));
        }

        _SetReelHoverMatrix(matrix);
    }

    /// <summary>
    /// The three indexes give the row checked on each reel. Three equal non-zero ids replace the
    /// whole matrix with just that line, switch to ShowFlash and return true. Otherwise an equal
    /// pair marks its two cells, switches to Show and sends TwoMatch. At most one pair can fire,
    /// since two pairs would make all three equal. For example, ids 5, 5, 0 mark reels 0 and 1.
    /// </summary>
    bool _CheckLineMatch(int[][] hoverMatrix, int[][] reelValues, int idx0, int idx1, int idx2)
    {
        int val0 = reelValues[0][idx0];
        int val1 = reelValues[1][idx1];
        int val2 = reelValues[2][idx2];

        if (val0 != 0 && val1 != 0 && val2 != 0 && (val0 == val1 && val1 == val2))
        {
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    hoverMatrix[i][j] = 0;
                }
            }
            hoverMatrix[0][idx0] = hoverMatrix[1][idx1] = hoverMatrix[2][idx2] = 1;
            
            _ChangeReelHoverMode(HoverMode.ShowFlash);
            return true;
        }
        if (val0 != 0 && val1 != 0 && val0 == val1)
        {
            hoverMatrix[0][idx0] = hoverMatrix[1][idx1] = 1;
            _ChangeReelHoverMode(HoverMode.Show);
            // TwoMatch passes through DoAction, so it is dropped while sign or maximum mode is
            // active.
            DoAction(GimmickAction.TwoMatch);
        }
        if (val0 != 0 && val2 != 0 && val0 == val2)
        {
            hoverMatrix[0][idx0] = hoverMatrix[2][idx2] = 1;
            _ChangeReelHoverMode(HoverMode.Show);
            DoAction(GimmickAction.TwoMatch);
        }
        if (val1 != 0 && val2 != 0 && val1 == val2)
        {
            hoverMatrix[1][idx1] = hoverMatrix[2][idx2] = 1;
            _ChangeReelHoverMode(HoverMode.Show);
            DoAction(GimmickAction.TwoMatch);
        }
        return false;
    }

    /// <summary>
    /// 各リールのハイライト表示を設定
    /// </summary>
    /// <param name="matrix"> int[列][行] で行列を渡す。</param>
    public void _SetReelHoverMatrix(int[][] matrix, bool[] forceShowScreen = null, bool testBlackScreen = false)
    {
        // Without the facility or its hover atlas, nothing changes and the matrix is not stored.
        if (!m_facility || m_facility.slotAtlasHoverAsset == null)
        {
            return;
        }

        m_reelFocusMatrix = matrix;

        for (int ci = 0; ci < 3 ; ++ci)
        {

            // A reel's screen is turned on unless all of its cells are zero and it is not forced
            // on.
            bool allowScScreen = true;

            for (int ri = 0; ri < 3; ++ri)
            {
                if (matrix[ci][ri] > 0)
                {
                    allowScScreen = false;

                    var reel = m_facility.reels[ci];
                    // Uses the same row-to-cell mapping as HighlightSlotOnMidStop: row ri reads
                    // cell finalCellIndex-(ri-1), wrapped by the number of sprite names.
                    int lookPos = (reel.m_finalCellIndex + reel.spriteNames.Count - (ri - 1)) % reel.spriteNames.Count;
                    string spriteName = reel.spriteNames[lookPos];

                    // One pivot group per reel. pivotsGrp[ri] gives the on-screen position of row
                    // ri.
                    GameObject[] pivotsGrp = (ci == 0 ? m_facility.reelPivots0 : (ci == 1 ? m_facility.reelPivots1 : m_facility.reelPivots2));

                    // The cell's old sprites are destroyed first, so repeated calls do not stack
                    // sprites.
                    _SafeDestroy( m_reelHoverWidgets[ci][ri] );
                    _SafeDestroy( m_reelHoverWidgets2[ci][ri] );
  
                    // The sprite is added under the reel's parent, using the cell's sprite name
                    // with an "_alpha" suffix from the hover atlas.
                    UIWidget widget = _LoadSprite(
                        reel.transform.parent.gameObject,
                        m_facility.slotAtlasHoverAsset,
                        spriteName + "_alpha"
                    );
                    widget.gameObject.name = "ReelHover["+ci+"]["+ri+"]";
                    widget.transform.position = pivotsGrp[ri].transform.position;
                    widget.depth = 20;
                    m_reelHoverWidgets[ci][ri] = widget;

                    // A second, identical sprite becomes the expanding flash overlay.
                    widget = _LoadSprite(
                        reel.transform.parent.gameObject,
                        m_facility.slotAtlasHoverAsset,
                        spriteName + "_alpha"
                    );
                    widget.gameObject.name = "ReelHover["+ci+"]["+ri+"]";
                    widget.transform.position = pivotsGrp[ri].transform.position;
                    widget.depth = 20;
                    m_reelHoverWidgets2[ci][ri] = widget;

                    // Restarts the overlay fade for every newly created pair.
                    m_hoverFlashAlpha = 1f;
                }
                else
                {
                    _SafeDestroy( m_reelHoverWidgets[ci][ri] );
                    _SafeDestroy( m_reelHoverWidgets2[ci][ri] );
                    m_reelHoverWidgets[ci][ri] = null;
                    m_reelHoverWidgets2[ci][ri] = null;
                    
                    // ND79768 クリアシグナル対応
                    if (matrix[ci][ri] == -1)
                    {
                        allowScScreen = false;
                    }
                }
            }
            
            // ND68040 対応
            if (forceShowScreen != null && forceShowScreen[ci])
            {
                allowScScreen = false;
            }

            m_facility.reelScreen[ci].gameObject.SetActive(!allowScScreen);

            // This runs once per reel, so the last reel decides the final mode.
            if (testBlackScreen)
            {
                _ChangeReelHoverMode(allowScScreen ? HoverMode.Hide : HoverMode.Show);
            }
        }
    }

    /// <summary>
    /// Returns null when the parent object is missing. Otherwise it adds an NGUI sprite from the
    /// atlas and sizes it pixel-perfect.
    /// </summary>
    UISprite _LoadSprite(GameObject go, UIAtlas prefabAsset, string spriteName)
    {
        if (!go) return null;
        
        UIAtlas atlas = prefabAsset.GetComponent<UIAtlas>();
        UISprite widget = NGUITools.AddSprite(go, atlas, spriteName);
        widget.MakePixelPerfect();
        
        return widget;
    }

    #endregion -- public methods --
    //-----------------------------------------------------------------
    // private methods
    //-----------------------------------------------------------------
    #region -- private methods --

    private void _InternalDoAction(GimmickAction action)
    {
        // The lever moves before any filtering, so it still moves during maximum or sign mode.
        if (action == GimmickAction.ReelStart)
        {
            _ToggleLever(0.2f);
        }

        // Default, the ThreeMatch range and Draw schedule a 2 s highlight clear, also before
        // filtering. The range test compares the enum's underlying values, so which actions it
        // covers follows GimmickAction's declared order.
        if (action == GimmickAction.Default ||
            (action >= GimmickAction.ThreeMatchCherry && action <= GimmickAction.ThreeMatchWatermelon) ||
            action == GimmickAction.Draw
        )
        {
            ClearReelHoverMatrix(2.0f);
        }
        
        // Only MaximumModeEnd and Default get past this filter during maximum mode.
        if (m_isOnMaximumMode && action != GimmickAction.MaximumModeEnd && action != GimmickAction.Default)
        {
            // MaximumMode中
            return;
        }

        // During a sign, actions from just above Default up to TwoMatch are ignored, so sign
        // lighting stays on through reel spins and pair matches.
        if (m_isOnSign && GimmickAction.Default < action && action <= GimmickAction.TwoMatch)
        {
            // Sign on
            return;
        }

        if (action == GimmickAction.MaximumModeBegin)
        {
            m_isOnMaximumMode = true;
        }

        if (action == GimmickAction.MaximumModeEnd)
        {
            m_isOnMaximumMode = false;
        }

        // Any action that reaches this point outside the sign range clears the sign, including
        // ReelStart and the ThreeMatch actions.
        if (GimmickAction.SignSmall <= action && action <= GimmickAction.SignBig)
        {
            m_isOnSign = true;
        }
        else
        {
            m_isOnSign = false;
        }

        if (action == GimmickAction.BattleStart)
        {
            m_isOnBattle = true;
        }

        if (action == GimmickAction.BattleEnd)
        {
            m_isOnBattle = false;
        }





        // Actions that set no pose (Default, ReelStart, Draw, MaximumModeEnd, MissionStart,
        // BattleEnd) move the bumpers to SemiStand. Actions that set no lamp action fall back to
        // the Default lamp.
        GimmickSystem.BumperPoseType newPoseType = GimmickSystem.BumperPoseType.SemiStand;

        GimmickSystem.LampAction newLampAction = GimmickSystem.LampAction.Default;


        switch (action)
        {
        case GimmickAction.Default:
            break;
        case GimmickAction.ReelStart:
            newLampAction = GimmickSystem.LampAction.ReelStart;
            // ReelStart removes highlights at once, overriding the delayed clear.
            ClearReelHoverMatrix();
            break;
        case GimmickAction.TwoMatch:
            newLampAction = GimmickSystem.LampAction.TwoMatch;
            newPoseType = GimmickSystem.BumperPoseType.FullStand;
            break;
        case GimmickAction.ThreeMatchCherry:
            newLampAction = GimmickSystem.LampAction.ThreeMatchCherry;
            newPoseType = GimmickSystem.BumperPoseType.FullStand;
            break;
        case GimmickAction.ThreeMatchBar:
            newLampAction = GimmickSystem.LampAction.ThreeMatchBar;
            newPoseType = GimmickSystem.BumperPoseType.FullStand;
            break;
        case GimmickAction.ThreeMatchReplay:
            newLampAction = GimmickSystem.LampAction.ThreeMatchReplay;
            newPoseType = GimmickSystem.BumperPoseType.FullStand;
            break;
        case GimmickAction.ThreeMatchBell:
            newLampAction = GimmickSystem.LampAction.ThreeMatchBell;
            newPoseType = GimmickSystem.BumperPoseType.FullStand;
            break;
        case GimmickAction.ThreeMatchSeven:
            newLampAction = GimmickSystem.LampAction.ThreeMatchSeven;
            newPoseType = GimmickSystem.BumperPoseType.FullStand;
            break;
        case GimmickAction.ThreeMatchWatermelon:
            newLampAction = GimmickSystem.LampAction.ThreeMatchWatermelon;
            newPoseType = GimmickSystem.BumperPoseType.FullStand;
            break;
        case GimmickAction.SignSmall:
            newLampAction = GimmickSystem.LampAction.SignSmall;
            newPoseType = GimmickSystem.BumperPoseType.Wave;
            break;
        case GimmickAction.SignBattle:
            newLampAction = GimmickSystem.LampAction.SignBattle;
            newPoseType = GimmickSystem.BumperPoseType.Wave;
            break;
        case GimmickAction.SignBig:
            newLampAction = GimmickSystem.LampAction.SignBig;
            newPoseType = GimmickSystem.BumperPoseType.Wave;
            break;
        case GimmickAction.Draw:
            newLampAction = GimmickSystem.LampAction.Draw;
            break;
        case GimmickAction.MaximumModeBegin:
            newPoseType = GimmickSystem.BumperPoseType.Wave;
            newLampAction = GimmickSystem.LampAction.MaximumMode;
            break;
        case GimmickAction.MaximumModeEnd:
            break;

        case GimmickAction.MissionStart:
            break;
        case GimmickAction.MissionClear:
            newPoseType = GimmickSystem.BumperPoseType.Default;
            break;
        case GimmickAction.BattleStart:
            newPoseType = GimmickSystem.BumperPoseType.FullStand;            
            break;
        case GimmickAction.BattleEnd:
            break;
        }

        // This applies even when the lamp action is unchanged, which restarts the lamp timer and
        // reloads the sfx.
        _SetCommonLampAction(newLampAction);

        // Battle 中はバンパ必ず全展開
        bool visibleSwitch = true;
        // Battle overrides whatever pose the switch chose.
        if (m_isOnBattle)
        {
            newPoseType = GimmickSystem.BumperPoseType.FullStand;
            visibleSwitch = false;
        }

        // The pivots are toggled only when all four exist. Hiding them also hides any bumper sfx
        // parented under them.
        if (m_facility.bumperRearPivotL != null && m_facility.bumperFrontPivotL != null &&
            m_facility.bumperRearPivotR != null && m_facility.bumperFrontPivotR != null)
        {
            m_facility.bumperRearPivotL .SetActive(visibleSwitch);
            m_facility.bumperFrontPivotL.SetActive(visibleSwitch);
            m_facility.bumperRearPivotR .SetActive(visibleSwitch);
            m_facility.bumperFrontPivotR.SetActive(visibleSwitch);
        } 

        _SetBumperPose(newPoseType);
    }

    /// <summary>
    /// Lifts the lever back up, then destroys the hover sprites and sfx this component created.
    /// </summary>
    private void OnDestroy()
    {
        _SetLeverState(false);

        _DestroyResources();
    }

    /// <summary>
    /// 初期化処理を共通化させるメソッド
    /// </summary>
    public void _Initialize()
    {
        // Resets the flags, sets the ceiling and level lamps to 0, clears highlights, sets the
        // Default lamp, snaps the bumper to Default without a crossfade and lifts the lever. All
        // of this uses whatever m_facility is current.
        m_isOnMaximumMode = false;
        m_isOnBattle = false;
        m_isOnSign   = false;

        SetCeilingRateOf777(0.0f);

        // レベルランプ
        _SetLevelLamp(0);

        // その他
		_ClearReelHoverMatrix();
        _SetCommonLampAction(GimmickSystem.LampAction.Default);
		_SetBumperPose(GimmickSystem.BumperPoseType.Default, /* forceFinal */ true);
        _SetLeverState(false);

        _RefreshReelSideLamp();
    }

    /// <summary>
    /// Computes the lamp colours for an action at a given time. When a non-looping curve has run
    /// out, it also pushes the default back colours straight away.
    /// </summary>
    private CommonLampActionParam _AdvanceCommonLampAction(GimmickSystem.LampAction action, float timer)
    {
        // 色を抽出
        Color backColor = Color.clear;
        Color backColorRS = Color.clear;
        
        Color foreColor = Color.clear;
        AnimationCurveAsset anim = null;
        if (action == GimmickSystem.LampAction.Default)
        {
            // Default colours come from the per-level arrays indexed by m_missionLevel.
            backColor = m_facility.colorSetting.defaultLampColors[m_missionLevel];
            backColorRS = m_facility.colorSetting.reelSideLampColors[m_missionLevel];
            // foreColor は常に空
        }
        else
        {
            // The action-colour table is indexed by (int)action, so its entries must follow the
            // LampAction order. The reel-side colour here takes the definition's foreColor.
            GimmickSystem.LampColorDef[] defaultSetting = m_facility.colorSetting.GetActionLampColors(m_missionLevel);
            GimmickSystem.LampColorDef setting = defaultSetting[(int)action];

            backColor = setting.backColor;
            foreColor = setting.foreColor;
            backColorRS = setting.foreColor;
        }

        // ReelStart and Draw use the once-flash curve. TwoMatch, the signs and MaximumMode use the
        // wave curve. Every ThreeMatch action uses the triple-flash curve. The remaining actions
        // get no curve.
        switch (action)
        {
        case GimmickSystem.LampAction.Default:                
            break;
            
        case GimmickSystem.LampAction.ReelStart:
            anim = m_facility.flashOnceAnimCurve;
            break;
            
        case GimmickSystem.LampAction.TwoMatch:
            anim = m_facility.waveAnimCurve;
            break;
            
        case GimmickSystem.LampAction.ThreeMatchReplay:
            anim = m_facility.flashTrippleAnimCurve;
            break;
        case GimmickSystem.LampAction.ThreeMatchBar:
            anim = m_facility.flashTrippleAnimCurve;
            break;
        case GimmickSystem.LampAction.ThreeMatchCherry:
            anim = m_facility.flashTrippleAnimCurve;
            break;
        case GimmickSystem.LampAction.ThreeMatchBell:
            anim = m_facility.flashTrippleAnimCurve;
            break;
        case GimmickSystem.LampAction.ThreeMatchSeven:
            anim = m_facility.flashTrippleAnimCurve;
            break;
        case GimmickSystem.LampAction.ThreeMatchWatermelon:
            anim = m_facility.flashTrippleAnimCurve;
            break;
        case GimmickSystem.LampAction.SignSmall:
            anim = m_facility.waveAnimCurve;
            break;
        case GimmickSystem.LampAction.SignBattle:
            anim = m_facility.waveAnimCurve;
            break;
        case GimmickSystem.LampAction.SignBig:
            anim = m_facility.waveAnimCurve;
            break;
        case GimmickSystem.LampAction.Draw:
            anim = m_facility.flashOnceAnimCurve;
            break;
        case GimmickSystem.LampAction.MaximumMode:
            anim = m_facility.waveAnimCurve;
            break;

        case GimmickSystem.LampAction.MissionStart:
            break;
        case GimmickSystem.LampAction.MissionClear:
            break;
        case GimmickSystem.LampAction.BattleStart:
            break;
        case GimmickSystem.LampAction.BattleEnd:
            break;
        }

        CommonLampActionParam param = new CommonLampActionParam {
            backColor = backColor,
            foreColor = foreColor,
            anim      = anim,
            newAction = action,
            backColorForRS = backColorRS,
        };

        // 終端到達チェック
        if (anim)
        {
            // A curve ends when its post-wrap mode is not PingPong and the timer passes its last
            // key. For example, with a last key at 0.6 s and a timer of 0.62, the colours revert
            // to default, anim becomes null and the action becomes Default. PingPong curves never
            // end.
            if (anim.curve.postWrapMode != WrapMode.PingPong && timer > anim.curve.keys[anim.curve.length-1].time)
            {
                // デフォルト色に戻す
                param.backColor = m_facility.colorSetting.defaultLampColors[m_missionLevel];
                param.foreColor = Color.clear;
                param.backColorForRS = m_facility.colorSetting.reelSideLampColors[m_missionLevel];
                param.anim      = null;
                param.newAction = GimmickSystem.LampAction.Default;
                _SetCommonLampBackColor(param.backColor, param.backColorForRS);
            }
            if (param.anim)
            {
                float curveValue = anim.curve.Evaluate(timer);
                // Only colours with non-zero alpha take the curve value as alpha, so a fully
                // transparent colour stays off. A curve value of 0.3 gives foreColor an alpha of
                // 0.3.
                if (param.foreColor.a != 0f)
                {
                    param.foreColor.a = curveValue;
                }
                if (param.backColorForRS.a != 0f)
                {
                    param.backColorForRS.a = curveValue;
                }
            }
        }

        return param;
    }
    /// <summary>
    /// Storing p.newAction back means that after a curve ends, later frames compute Default without
    /// resetting the timer.
    /// </summary>
    private void _UpdateCommonLampColor(float etime)
    {
        m_commonLampTimer += etime;
        var p = _AdvanceCommonLampAction(m_commonLampAction, m_commonLampTimer);

        m_commonLampAction = p.newAction;


        // Index 1 of each eye lamp array is the front layer. Index 0 is the back layer, set in
        // _SetCommonLampBackColor.
        if (m_facility.topEyeLampL[1] != null) m_facility.topEyeLampL[1].color = p.foreColor;
        if (m_facility.topEyeLampR[1] != null) m_facility.topEyeLampR[1].color = p.foreColor;

        m_facility.reelSideLampL .color = p.foreColor;
        m_facility.reelSideLampR .color = p.foreColor;

        // The bumper lamps are coloured only when all eight of them exist.
        if (m_facility.bumperLampL1 != null && m_facility.bumperLampL2 != null && m_facility.bumperLampL3 != null && m_facility.bumperLampL4 != null &&
            m_facility.bumperLampR1 != null && m_facility.bumperLampR2 != null && m_facility.bumperLampR3 != null && m_facility.bumperLampR4 != null)
        {
            m_facility.bumperLampL1.color = p.foreColor;
            m_facility.bumperLampL2.color = p.foreColor;
            m_facility.bumperLampL3.color = p.foreColor;
            m_facility.bumperLampL4.color = p.foreColor;
            m_facility.bumperLampR1.color = p.foreColor;
            m_facility.bumperLampR2.color = p.foreColor;
            m_facility.bumperLampR3.color = p.foreColor;
            m_facility.bumperLampR4.color = p.foreColor;
        }
    }


    /// <summary>
    /// Sets the static back layers. The common colour goes to the eye and bumper back lamps, the
    /// reel-side colour to the reel-side back lamps. It does nothing without a facility.
    /// </summary>
    void _SetCommonLampBackColor(Color colorCommon, Color colorReelSide)
    {
        if (!m_facility) return;
        
        if (m_facility.topEyeLampL[0] != null) m_facility.topEyeLampL[0].color = colorCommon;
        if (m_facility.topEyeLampR[0] != null) m_facility.topEyeLampR[0].color = colorCommon;

        m_facility.reelSideBackLampL .color = colorReelSide;
        m_facility.reelSideBackLampR .color = colorReelSide;

        if (m_facility.bumperBackLampL1 != null && m_facility.bumperBackLampL2 != null &&
            m_facility.bumperBackLampR1 != null && m_facility.bumperBackLampR2 != null)
        {
            m_facility.bumperBackLampL1.color = colorCommon;
            m_facility.bumperBackLampL2.color = colorCommon;
            m_facility.bumperBackLampR1.color = colorCommon;
            m_facility.bumperBackLampR2.color = colorCommon;
        }
    }

    private void UpdateInEditMode()
    {
        // Runs the same per-frame step as Update.
        Update();
    }

    private void Update()
    {
        float dt = Time.deltaTime;

        if (!Application.isPlaying)
        {
            dt = SfxManager.s_timeDeltaInEditMode;
        }

        // Without a facility, any sprites and sfx still present are destroyed every frame and
        // nothing else runs.
        if (!m_facility) 
        {
            _DestroyResources();
            return;
        }

        // Exceptions from the lamp and sprite updates are caught and ignored, so the countdown and
        // fade below still run that frame.
        try
        {
            _UpdateCommonLampColor(dt);
            _UpdateHoverSpritesColor();
        }
        catch (Exception)
        {}

        
        
        // The delayed clear counts down only in ShowFlash. Going below zero clears everything and
        // resets the timeout.
        if (m_reelHoverMode == HoverMode.ShowFlash && m_reelHoverClearTimeout > 0f)
        {
            m_reelHoverClearTimeout -= dt;

            if (m_reelHoverClearTimeout < 0f)
            {
                ClearReelHoverMatrix();
            }
        }

        // Fades toward 0 when hidden and toward 1 otherwise, clamped to that range.
        if (m_reelHoverMode == HoverMode.Hide)
        {
            m_currReelScreenAlphaFactor -= 6f * dt;
        }
        else
        {
            m_currReelScreenAlphaFactor += 6f * dt;
        }
        m_currReelScreenAlphaFactor = Mathf.Clamp(m_currReelScreenAlphaFactor, 0f, 1f);


        for (int i = 0; i < 3 ; ++i)
        {
            if (m_facility.reelScreen[i])
            {
                // A fully faded-in screen reaches alpha 0.5.
                m_facility.reelScreen[i].alpha = 0.5f * m_currReelScreenAlphaFactor;
            }
        }
    }

    void _UpdateHoverSpritesColor()
    {
        // With mod 8, cos(π·t·8) repeats every 0.25 s.
        float mod = 8f;

        Color white = Color.white;
        Color flash2 = Color.white;

        if (m_reelHoverMode == HoverMode.ShowFlash)
        {
            // cos·0.5+0.5 lies in 0..1. After adding 0.5 and clamping, the brightness lies in
            // 0.5..1, so the sprites sit at full brightness for half of each cycle and dip to half
            // between.
            float br = Mathf.Cos(Mathf.PI * Time.time * mod) * 0.5f + 0.5f;
            br += 0.5f;
            br = Mathf.Clamp(br, 0,1);
            white = new Color( br, br, br, 1.0f );            
        }

        // Uses Time.deltaTime even in edit mode, unlike Update.
        m_hoverFlashAlpha -= Time.deltaTime * 5f;
        m_hoverFlashAlpha = Mathf.Clamp(m_hoverFlashAlpha, 0, 1);
        flash2 = new Color( m_hoverFlashAlpha, m_hoverFlashAlpha, m_hoverFlashAlpha, 1.0f );

        for (int ci = 0; ci < 3 ; ++ci)
        {
            for (int ri = 0; ri < 3; ++ri)
            {
                if (m_reelHoverWidgets[ci][ri])
                {
                    UIWidget w = m_reelHoverWidgets[ci][ri];
                    w.color = white;
                }

                if (m_reelHoverWidgets[ci][ri])
                {
                    UIWidget w = m_reelHoverWidgets2[ci][ri];
                    w.color = flash2;
                    // While the overlay is still visible, it grows by about 1000 per second in x
                    // and 500 per second in y, so about +200 and +100 over its 0.2 s fade.
                    if (m_hoverFlashAlpha > 0f)
                    {
                        var scale = w.transform.localScale;
                        scale.x += 200f * Time.deltaTime * 5f;
                        scale.y += 100f * Time.deltaTime * 5f;
                        w.transform.localScale = scale;
                    }
                }
            }
        }
    }

    #endregion -- private methods --

    //-----------------------------------------------------------------
    // methods
    //-----------------------------------------------------------------
    #region -- public methods --

    /// <summary>
    /// PlayingMode中にユニットレベルが決定したときに呼び出す
    /// </summary>
    public void SetMissionLevel(int level)
    {
        // The Default action at the end reapplies the lamp colours for the new level.
        m_missionLevel = level;
        _RefreshReelSideLamp();

        _SetLevelLamp(level);

        DoAction(GimmickAction.Default);
    }
	
    public void SetScreenDoorState(
        GimmickSystem.ScreenDoorState newState, 
        bool noAnim = false
	)
    {
        // Acts only when the state changes. The new state is stored even when there is no facility
        // or animation to play.
        if (m_screenDoorState != newState)
        {
            m_screenDoorState = newState;

            if (m_facility && m_facility.screenDoorAnimObject) 
            {
                // Default queues the open clip and Close queues the close clip, each after the
                // running clips finish. With noAnim, the opposite clip is rewound instead and
                // nothing is queued.
                switch (newState)
                {
                case GimmickSystem.ScreenDoorState.Default:
                    if (noAnim) {
                        m_facility.screenDoorAnimObject.Rewind("ScreenDoorAnim_Close");
                    }else{
                        m_facility.screenDoorAnimObject.PlayQueued("ScreenDoorAnim_Open", QueueMode.CompleteOthers);
                    }
                    break;
                case GimmickSystem.ScreenDoorState.Close:
                    if (noAnim) {
                        m_facility.screenDoorAnimObject.Rewind("ScreenDoorAnim_Open");
                    }else{
                        m_facility.screenDoorAnimObject.PlayQueued("ScreenDoorAnim_Close", QueueMode.CompleteOthers);
                    }
                    break;
                }
            }
        }
    }

    private void _DestroySfxSet()
    {
        // Both slots are destroyed and nulled, so calling this again does no harm.
        for (int i = 0; i < 2 ; ++i)
        {
            var s = m_loadedSfxes[i];
            _SafeDestroy(s.eyeSfx);
            _SafeDestroy(s.bumperFrontSfx);
            _SafeDestroy(s.bumperRearSfx);
            _SafeDestroy(s.reelSideSfx);
            _SafeDestroy(s.reelSideUV);
            
            s.eyeSfx = null;
            s.bumperFrontSfx = null;
            s.bumperRearSfx = null;
            s.reelSideSfx = null;
            s.reelSideUV = null;
        }
    }

    private void _LoadSfxSetForAction(GimmickSystem.LampAction action)
    {
        // Old sfx are removed even when no facility is set.
        _DestroySfxSet();

        if (!m_facility) return;

        // sfxSets is indexed by (int)action, like the action colour table.
        var sfxSet = m_facility.colorSetting.sfxSets[(int)action];

        for (int i = 0; i < 2 ; ++i)
        {
            // Bumper sfx are loaded only for the mission UI and play at speed 0.3.
            if (m_isMissionUI)
            {
                m_loadedSfxes[i].bumperFrontSfx = _LoadSfxAsChildOf(sfxSet.bumperFrontSfx,
                                                                       i == 0 ? m_facility.bumperFrontPivotL : m_facility.bumperFrontPivotR);
                m_loadedSfxes[i].bumperRearSfx  = _LoadSfxAsChildOf(sfxSet.bumperRearSfx,
                                                                       i == 0 ? m_facility.bumperRearPivotL  : m_facility.bumperRearPivotR );

                if (m_loadedSfxes[i].bumperFrontSfx) m_loadedSfxes[i].bumperFrontSfx.SetAnimSpeed(0.3f, 0);
                if (m_loadedSfxes[i].bumperRearSfx)  m_loadedSfxes[i].bumperRearSfx .SetAnimSpeed(0.3f, 0);
            }
            
            // Both the reel-side sfx and the UV prefab are parented to the reel-side lamp pivot of
            // their side.
            m_loadedSfxes[i].reelSideSfx    = _LoadSfxAsChildOf(sfxSet.reelSideSfx,
                                                                       i == 0 ? m_facility.reelSideLampPivotL: m_facility.reelSideLampPivotR);

            m_loadedSfxes[i].reelSideUV     = _LoadPrefabAsChildOf(sfxSet.reelSideUV,
                                                                       i == 0 ? m_facility.reelSideLampPivotL: m_facility.reelSideLampPivotR);
        }
    }

    /// <summary>
    /// リール横ランプの状態
    /// </summary>
    public void SetReelSideLampState(GimmickSystem.LampAction newState)
    {
        // Only stores the value.
        m_reelSideLampState = newState;
    }

    /// <summary>
    /// Resets the timer before anything else, so even without a facility the action restarts from
    /// time zero. For non-default actions, the reel-side back lamps get the definition's backColor,
    /// not the foreColor that _AdvanceCommonLampAction uses.
    /// </summary>
    public void _SetCommonLampAction(GimmickSystem.LampAction action)
    {
        m_commonLampAction = action;
        m_commonLampTimer = 0f;

        if (!m_facility) return;

        _LoadSfxSetForAction(action);

		GimmickColorSetting colors = m_facility.colorSetting;
		if (action == GimmickSystem.LampAction.Default)
		{
			_SetCommonLampBackColor( colors.defaultLampColors[m_missionLevel], colors.reelSideLampColors[m_missionLevel]);
		}else{
           
            GimmickSystem.LampColorDef[] defaultSetting = m_facility.colorSetting.GetActionLampColors(m_missionLevel);
            GimmickSystem.LampColorDef setting = defaultSetting[(int)action];

			_SetCommonLampBackColor( setting.backColor, setting.backColor);
		}
    }

    /// <summary>
    /// バンパランプの状態
    /// </summary>
    public void SetBumperLampAction(GimmickSystem.LampAction newState)
    {
    }

    /// <summary>
    /// Instantiates at the parent's position, parents it, then sets local z to -0.01. Returns null
    /// when there is no prefab.
    /// </summary>
    private GameObject _LoadPrefabAsChildOf(GameObject prefab, GameObject parentGo, bool xAxisRevert = false)
    {
        if (prefab == null) return null;

        GameObject go = Instantiate(prefab, parentGo.transform.position, Quaternion.identity) as GameObject;
        if (!go) return null;

        go.transform.parent = parentGo.transform;
        go.transform.localPosition = new Vector3(0,0,-0.01f);

        return go;
    }

    /// <summary>
    /// Same as the prefab loader, but sets local z to -0.1 and a scale of 1, mirrored on x when
    /// xAxisRevert is set.
    /// </summary>
    private SfxContainer _LoadSfxAsChildOf(SfxContainer prefab, GameObject parentGo, bool xAxisRevert = false)
    {
        if (prefab == null) return null;

        SfxContainer go = Instantiate(prefab, parentGo.transform.position, Quaternion.identity) as SfxContainer;
        if (!go) return null;

        go.transform.parent = parentGo.transform;
        go.transform.localPosition = new Vector3(0,0,-0.1f);

        if (xAxisRevert)
        {
            go.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            go.transform.localScale = new Vector3( 1f, 1f, 1f);
        }

        return go;
    }
    
    /// <summary>
    /// Loads the prefab by path through RbResources first, then places it like the other loaders at
    /// local z -0.01.
    /// </summary>
    private SfxContainer _LoadSfxAsChildOf(string path, GameObject parentGo, bool xAxisRevert = false)
    {
        SfxContainer prefab = RbResources.Instance.Load(path, typeof(SfxContainer), false) as SfxContainer;
        if (prefab == null) return null;

        SfxContainer go = Instantiate(prefab, parentGo.transform.position, Quaternion.identity) as SfxContainer;
        if (go == null) return null;

        go.transform.parent = parentGo.transform;
        go.transform.localPosition = new Vector3(0,0,-0.01f);

        if (xAxisRevert)
        {
            go.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            go.transform.localScale = new Vector3( 1f, 1f, 1f);
        }

        return go;
    }

    /// <summary>
    /// バンパーの姿勢を操作する
    /// </summary>
    public void _SetBumperPose(GimmickSystem.BumperPoseType pose, bool forceFinal = false)
    {
        // Skips when the pose is unchanged, unless forceFinal asks for an instant replay.
        if (m_bumperPose != pose || forceFinal)
        {
            _ChangeBumperPose(pose, forceFinal);
        }
    }

    /// <summary>
    /// フィーバーモードランプの状態を操作する
    /// </summary>
    public void _SetLevelLamp(int mode)
    {
        // mode indexes levelLampColors directly.
        if (m_facility && m_facility.feverModeLamp)
        {
            m_facility.feverModeLamp.color = m_facility.colorSetting.levelLampColors[mode];
        }
    }

    /// <summary>
    /// 777天井到達ランプの状態を操作する
    /// </summary>
    public void SetCeilingRateOf777(float ceilingRate)
    {
        // For example, a rate of 0.25 gives a colour a quarter of the way from the low colour to
        // the high colour.
        ceilingRate = Mathf.Clamp(ceilingRate, 0.0f, 1.0f);

        if (m_facility && m_facility.ceilingStateLamp)
        {
            m_facility.ceilingStateLamp.color = Color.Lerp(
                m_facility.colorSetting.ceilRampColorLow,
                m_facility.colorSetting.ceilRampColorHigh,
                ceilingRate
            );
        }
    }


    #endregion private methods

    //-----------------------------------------------------------------
    // private methods
    //-----------------------------------------------------------------
    #region -- private methods --

    /// <summary>
    /// バンパー姿勢の実相
    /// </summary>
    private void _ChangeBumperPose(GimmickSystem.BumperPoseType newPose, bool forceFinal)
    {
        // An unknown pose leaves the clip name empty.
        string animName = string.Empty;

        // The pose is recorded even when there is no animation object, so a later call with the
        // same pose is skipped.
        m_bumperPose = newPose;

        switch (newPose)
        {
        case GimmickSystem.BumperPoseType.Default:
            animName = "BumperAnim_Default_ani";
            break;
        case GimmickSystem.BumperPoseType.SemiStand:
            animName = "BumperAnim_SemiOpened_ani";
            break;
        case GimmickSystem.BumperPoseType.FullStand:
            animName = "BumperAnim_FullOpened_ani";
            break;
        case GimmickSystem.BumperPoseType.Wave:
            animName = "BumperAnim_Wave_ani";
            break;
        default:
            break;
        }

        if (!m_facility || !m_facility.bumperAnimObject) return;

        // forceFinal plays the clip at once and stops the others. Otherwise it crossfades over 0.5
        // s.
        if (forceFinal)
        {
            m_facility.bumperAnimObject.Play(animName, PlayMode.StopAll);
        }
        else
        {
            m_facility.bumperAnimObject.CrossFade(animName, 0.5f);
        }
    }

    /// <summary>
    /// ゲームオブジェクト生成
    /// </summary>
    static public GimmickManager instance
    {
        // Reuses a cached or scene-found component. Otherwise it creates a new GameObject,
        // parented under Client when one exists.
        get{
            if (s_instance == null)
            {
                s_instance = FindObjectOfType(typeof(GimmickManager)) as GimmickManager;
            }
            
            if (s_instance == null)
            {
                GameObject go = new GameObject("GimmickManager");
                s_instance = go.AddComponent(typeof(GimmickManager)) as GimmickManager;
                Client c = FindObjectOfType(typeof(Client)) as Client;
                if (c)
                {
                    go.transform.parent = c.transform;
                }
            }

            return s_instance;
        }
    }

    private void OnApplicationQuit() {
        // Drops the cached reference on quit.
        s_instance = null;
    }


    /// <summary>
    /// Unity's overloaded == treats destroyed objects as null, so objects already destroyed are
    /// skipped.
    /// </summary>
    void _SafeDestroy(SfxContainer c)
    {
        if (c != null)
        {
            NGUITools.Destroy(c.gameObject);
        }
    }

    void _SafeDestroy(UIWidget w)
    {
        if (w != null)
        {
            NGUITools.Destroy(w.gameObject);
        }
    }

    void _SafeDestroy(GameObject go)
    {
        if (go != null)
        {
            NGUITools.Destroy(go);
        }
    }

    /// <summary>
    /// Parses the text between the first '(' and the last ')' as comma-separated 0..255 integers.
    /// For example, "(255, 128, 0)" gives (1, 0.502, 0). Alpha stays 0 because new Color() is all
    /// zero. Fewer than three tokens, or tokens that are not integers, throw.
    /// </summary>
    Color _StringToRGB(string s)
    {
        Color c;
        c = new Color();
        int start = s.IndexOf('(') + 1;
        int end = s.LastIndexOf(')');
        s = s.Substring(start, end - start);
        string[] token = s.Split(',');
        c.r = int.Parse(token[0].Trim()) / 255.0f;
        c.g = int.Parse(token[1].Trim()) / 255.0f;
        c.b = int.Parse(token[2].Trim()) / 255.0f;
        return c;
    }

    void _SetLeverState(bool pushDown)
    {
        // Requires both lever objects. Pressing hides leverUp and leaves leverDown as it is.
        if (!m_facility || !m_facility.leverDown || !m_facility.leverUp) return;

        m_facility.leverUp.gameObject.SetActive(!pushDown);
    }

    void _DestroyResources()
    {
        _DestroyReelHoverResources();
        _DestroySfxSet();
    }

    public void _ClearReelHoverMatrix()
    {
        // When the mode is already Hide, it returns before touching sprites, screens or the
        // pending timeout.
        if (m_reelHoverMode == HoverMode.Hide) return;

        _DestroyReelHoverResources();

        for (int ci = 0; ci < 3 ; ++ci)
        {
            for (int ri = 0; ri < 3; ++ri)
            {
                m_reelHoverWidgets[ci][ri] = null;
                m_reelHoverWidgets2[ci][ri] = null;
                // Zeroes, in place, the array last passed to _SetReelHoverMatrix.
                m_reelFocusMatrix[ci][ri] = 0;
            }
        }

        if (m_facility)
        {
            for (int i = 0; i < 3; i++)
            {
                if (m_facility.reelScreen[i])
                {
                    m_facility.reelScreen[i].gameObject.SetActive(false);
                }
            }
        }
        
        _ChangeReelHoverMode(HoverMode.Hide);
        m_reelHoverClearTimeout = 0f;
    }

    void _DestroyReelHoverResources()
    {
        for (int ci = 0; ci < 3 ; ++ci)
        {
            for (int ri = 0; ri < 3; ++ri)
            {
                _SafeDestroy( m_reelHoverWidgets[ci][ri] );
                _SafeDestroy( m_reelHoverWidgets2[ci][ri] );
            }
        }
    }

    IEnumerator _LeverHandler(float restoreTime)
    {
        // After restoreTime, the lever comes back up. leverDown is hidden 0.05 s later, so both
        // lever objects show briefly.
        yield return new WaitForSeconds(restoreTime);

        _SetLeverState(false);

        yield return new WaitForSeconds(0.05f);

        if (m_facility && m_facility.leverDown)
        {
            m_facility.leverDown.gameObject.SetActive(false);
        }
    }

    public void _ToggleLever(float restoreTime)
    {
        // Shows the pressed lever. Each call starts its own coroutine, so overlapping calls each
        // restore on their own timer.
        _SetLeverState(true);
        if (m_facility && m_facility.leverDown)
        {
            m_facility.leverDown.gameObject.SetActive(true);
        }
        StartCoroutine(_LeverHandler(restoreTime));
    }

    private void _RefreshReelSideLamp()
    {
        if (!m_facility) return;
    }

    #endregion -- private methods --

    /// <summary>
    /// Highlight modes: Hide means no highlights, Show means steady highlights with screens on, and
    /// ShowFlash means pulsing highlights that a delayed clear can remove.
    /// </summary>
    enum HoverMode
    {
        Hide,
        Show,
        ShowFlash
    }
}
