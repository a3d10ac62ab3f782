/*
 * Draws a slot-machine style reel as an NGUI widget, built as a vertical strip of atlas sprites
 * scrolled by a fractional reel position, where position -k shows cell k. StartSpin sets the
 * Moving stage, and Update advances it each frame while playing. A stop call, or reaching the
 * toggle time, moves it to an interpolated run toward a whole cell. A shake curve is then played
 * around the final cell; when the curve ends, the stage returns to None and both stop callbacks
 * fire. OnFill repaints the visible cells, drawing several faded, offset copies while the reel
 * moves to give a blur.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[AddComponentMenu("NGUI/Custom/UIReel")]
[ExecuteInEditMode]
public class UIReel : UIWidget
{
    /// <summary>
    /// StartSpin enters Moving. StopSpin and StopSpinAtGoal lead through StopImmediate or
    /// ExtraMove, then StopShakingAnim, and finally back to None.
    /// </summary>
    public enum Stage
    {
        None,
        Moving,
        ExtraMove,
        StopShakingAnim,
        StopImmediate,
    }
    public delegate void ReelStopCallback();
    public delegate void ReelStopCallback2( int reelId );

    //
    // use serialized fileld
    //
    [SerializeField] protected UIAtlas m_atlas;
    /// <summary>
    /// Cell order on the reel; the index into this list is the cell index used by every position
    /// calculation.
    /// </summary>
    [SerializeField] protected List<string> m_spriteNames = new List<string>();
    /// <summary>
    /// Seconds of Moving after which the stage switches to ExtraMove on its own.
    /// </summary>
    [SerializeField] protected float m_stageToggleTime = 2f;
    /// <summary>
    /// Extra height drawn above and below the widget, in local units before division by the y
    /// scale.
    /// </summary>
    [SerializeField] protected float m_extraVertSize;
    /// <summary>
    /// Speed in cells per second, used both while moving and to time the stopping run.
    /// </summary>
    [SerializeField] protected float m_initialSpeed = 10f;
    [SerializeField] protected int m_goalCellIndex;
    /// <summary>
    /// Multiplier on each blur copy's vertical offset; values of zero or less leave the offset
    /// unscaled.
    /// </summary>
    [SerializeField] protected float m_blurSparse;
    [SerializeField] protected int m_blurRecursion = 10;
    [SerializeField] AnimationCurveAsset m_animCurveAsset;

    //
    // NonSerialized:
    //
    protected float       m_reelPosition;
    protected float       m_firstSpriteHeight;
    protected float       m_localTime;
    protected float       m_animCurveTime;
    float                 m_prevScaleY;
    protected Stage       m_stage = Stage.None;
    protected int         m_currBlurRecursions = 0;

    [NonSerialized] public int m_reelId = -1;
    [NonSerialized] public int m_finalCellIndex;

    [NonSerialized] public int m_diffPosForDebug;   // for debug 丸めた差分
    [NonSerialized] public int m_clickCellIndex;   // for debug clickした押順


    //
    // NonSerialized:
    // runtimeで自動で構築するので、Serializeしない
    //
    protected List<UIAtlas.Sprite> m_sprites  = new List<UIAtlas.Sprite>();

    /// <summary>
    /// Start and end time and position of the stopping run that is interpolated during ExtraMove
    /// and StopImmediate.
    /// </summary>
    ExtraSpinCtx m_extraSpinCtx;
    /// <summary>
    /// Position when the spin started, so the Moving formula continues from wherever the reel was.
    /// </summary>
    float m_initialReelPosition;
    /// <summary>
    /// Local time at which the shake curve started, used to measure elapsed curve time.
    /// </summary>
    float m_shakingStartTime;
    bool m_needBuildSprites = true;     // RebuildSprites()をやりなおす必要があるかどうか

    /// <summary>
    /// Both callbacks fire once, when the shake curve finishes and the stage returns to None.
    /// </summary>
    [NonSerialized] public ReelStopCallback reelStopCallback;

    [NonSerialized] public ReelStopCallback2 reelStopCallback2;


    public float extraVertSize {
        get {
            return m_extraVertSize;
        }
        set {
            if( m_extraVertSize == value ) return;
            m_extraVertSize = value;
            mChanged = true;
        }
    }

    /// <summary>
    /// The position equals minus the cell index; for example, -7.3 with five cells lies between
    /// cell 2 and cell 3. The setter refills geometry only when the value changes.
    /// </summary>
    public float reelPosition {
        get {
            return m_reelPosition;
        }
        set {
            if( m_reelPosition == value ) return;
            m_reelPosition = value;
            mChanged = true;
        }
    }

    public Stage GetStage() { return m_stage; }

    public float stageToggleTime {
        get {
            return m_stageToggleTime;
        }
        set {
            m_stageToggleTime = value;
        }
    }

    /// <summary>
    /// Ireelのゴールセル番号
    /// </summary>
    public int goalCellIndex {
        get {
            return m_goalCellIndex;
        }
        set {
            // Setting the goal also overwrites the final cell index, and out-of-range values are
            // only logged, still stored.
            if( m_goalCellIndex != value ) {
                m_goalCellIndex = value;
                m_finalCellIndex = value;

                if( m_goalCellIndex < 0 || m_goalCellIndex >= spriteNames.Count ) {
                    RbDebug.DumpLog( "UIReel set goalCellIndex, invalid m_goalCellIndex : " + m_goalCellIndex, true, false );
                }
                mChanged = true;
            }
        }
    }

    public float initialSpeed {
        get {
            return m_initialSpeed;
        }
        set {
            m_initialSpeed = value;
        }
    }

    public float blurSparse {
        get {
            return m_blurSparse;
        }
        set {
            m_blurSparse = value;
        }
    }

    public int blurRecursion {
        get {
            return m_blurRecursion;
        }
        set {
            m_blurRecursion = value;
        }
    }

    /// <summary>
    /// Resets local time and records the start position. A speed of zero or less keeps the previous
    /// speed.
    /// </summary>
    public void StartSpin( float reelSpeed = 0f, int reelBlurAmount = 0 ) {
        m_localTime = 0;
        m_initialReelPosition = reelPosition;
        m_stage = Stage.Moving;
        if( reelSpeed > 0f ) {
            m_initialSpeed = reelSpeed;
        }
    }

    /// <summary>
    /// While moving, reports the next whole cell the reel would reach. Otherwise it reports the
    /// landing cell, and when fully stopped it cross-checks that against the rounded position.
    /// </summary>
    public int GetCellIndex() {
        float deltaLength = 0f;
        int panel = -1;
        if( m_stage == Stage.Moving ) {
            panel = _CalcImmediateStopCellIndex( out deltaLength );
        } else {
            panel = m_finalCellIndex;
            if( m_stage == Stage.None ) {
                if( GetStoppedCellIndexForDebug() != panel ) {
                    RbDebug.DumpLog( "GetStoppedCellIndexForDebug() != cellIndex", true, false );
                }
            }
        }

        return panel;
    }

    public int GetStoppedCellIndexForDebug() {
        // Rounds the negated position to a cell, wrapping negatives. For example, with five cells,
        // position 1.2 gives -1.2, then Mod 1.2, then 3.8, which rounds to cell 4. A fraction of
        // exactly 0.5 rounds down.
        float indexF = -m_reelPosition;
        if( indexF < 0 ) {
            indexF = Mod( -indexF, m_spriteNames.Count );
            indexF = m_spriteNames.Count - indexF;
        }

        int iPanel = (int)indexF;
        if( (indexF - iPanel) > 0.5f ) {
            ++iPanel;
        }
        iPanel %= m_spriteNames.Count;
        return iPanel;
    }

    /// <summary>
    /// リールの残り時間を得る。
    /// </summary>
    /// <returns>The extra spin left time.</returns>
    /// <param name="untilShakingStop">true:ブレて止まって完全に止まるまでの時間</param>
    public float GetExtraSpinLeftTime( bool untilShakingStop = false ) {
        // While stopping, this is the run's end time minus now, optionally plus the curve length.
        // While shaking, it is the remaining curve time only when requested. It is clamped at
        // zero, and is zero in all other stages.
        float extraSpinLeftTime = 0f;
        if( m_stage == Stage.ExtraMove || m_stage == Stage.StopImmediate ) {
            float eTime = m_extraSpinCtx.endTime - m_localTime;
            extraSpinLeftTime = eTime + (untilShakingStop? GetCurveAnimTime() : 0f);
            return Mathf.Max( 0, extraSpinLeftTime );
        } else if( m_stage == Stage.StopShakingAnim ) {
            if( ! untilShakingStop ) return 0f;
            float eTime = m_localTime - m_shakingStartTime;
            extraSpinLeftTime = GetCurveAnimTime() - eTime;
            return Mathf.Max( 0, extraSpinLeftTime );
        } else if( m_stage == Stage.None ) {
            return 0f;
        }
        else if( m_stage == Stage.Moving ) {
            return 0f;
        }
        return 0f;
    }

    /// <summary>
    /// Finds the next cell ahead and the distance to it. For example, with five cells and position
    /// -7.3: 7.3 % 5 = 2.3, so the next cell is 3 at distance 0.7. A negative remainder (positive
    /// position) is wrapped by adding the cell count first.
    /// </summary>
    protected int _CalcImmediateStopCellIndex( out float deltaLength ) {
        float fixPanelF = -reelPosition;    // algorithm上は、スタートが0, reelPosition == -PanelIndex
        float remandLength = fixPanelF % m_spriteNames.Count;
        if( remandLength < 0 ) {
            remandLength = m_spriteNames.Count + remandLength;
        }
        int nextPanel = Mathf.CeilToInt( remandLength );
        deltaLength = nextPanel - remandLength; // 次のセルにたどり着くまで
        return nextPanel % m_spriteNames.Count;
    }

    /// <summary>
    /// Ignored unless Moving. An immediate stop lands on the next cell ahead and overwrites the
    /// goal; otherwise the reel runs on to the configured goal.
    /// </summary>
    public void StopSpin( bool immediate = false ) {
        if( m_stage != Stage.Moving ) {
            return;
        }

        if( immediate ) {
            if( m_stage == Stage.StopImmediate ) {
                return;
            }
            m_stage = Stage.StopImmediate;
            float beginReelPos = reelPosition;
            float fixPanelF = -beginReelPos;    // algorithm上は、スタートが0, reelPosition == -PanelIndex

            float remandLength = fixPanelF % m_spriteNames.Count;
            if( remandLength < 0 ) {
                remandLength = m_spriteNames.Count + remandLength;
            }
            int nextPanel = Mathf.CeilToInt( remandLength );
            goalCellIndex = nextPanel % m_spriteNames.Count;
            m_finalCellIndex = goalCellIndex;
            float deltaLength = nextPanel - remandLength; // 次のセルにたどり着くまで

            // The stopping run keeps the spin speed; for example, distance 0.7 at 10 cells per
            // second takes 0.07 s.
            float duration = deltaLength / m_initialSpeed;
            m_extraSpinCtx.beginReelPos = beginReelPos;
            m_extraSpinCtx.endReelPos = m_extraSpinCtx.beginReelPos - deltaLength;
            m_extraSpinCtx.beginTime = m_localTime;
            m_extraSpinCtx.endTime = m_localTime + duration;
        } else {
            StopSpinAtGoal();
        }
    }

    /// <summary>
    /// Adds the forward distance from the next cell to the goal, wrapping around. For example, with
    /// five cells, position -7.3 and goal 1: 0.7 + (1 + 5 - 3) = 3.7, which ends at -11, i.e. cell
    /// 1. Returns the run duration, or 0 when not moving.
    /// </summary>
    public float StopSpinAtGoal() {
        if( m_stage != Stage.Moving ) {
            return 0;
        }
        m_stage = Stage.ExtraMove;

        float beginReelPos = reelPosition;
        float deltaLength = 0f;
        int nextPanel = _CalcImmediateStopCellIndex( out deltaLength ); // nextPanel:目的地
        m_finalCellIndex = m_goalCellIndex;
        if( m_goalCellIndex < nextPanel ) {
            deltaLength += m_goalCellIndex + m_spriteNames.Count - nextPanel;
        } else {
            deltaLength += m_goalCellIndex - nextPanel;
        }

        float duration = deltaLength / m_initialSpeed;

        m_extraSpinCtx.beginReelPos = beginReelPos;
        m_extraSpinCtx.endReelPos = m_extraSpinCtx.beginReelPos - deltaLength;
        m_extraSpinCtx.beginTime = m_localTime;
        m_extraSpinCtx.endTime = m_localTime + duration;
        return duration;
    }

    /// <summary>
    /// Stops at the next cell plus the tolerance, snapping to the goal instead when the goal lies
    /// within the tolerance of that landing cell in either direction.
    /// </summary>
    public void StopSpin_Test( int toleranceCells = 0 ) {
        if( m_stage != Stage.Moving ) {
            return;
        }

        float beginReelPos = reelPosition;

        #region 移動距離
        float deltaLength = 0f;
        int nextPanel = _CalcImmediateStopCellIndex( out deltaLength );
        #endregion

        #region Goalが移動範囲かどうか
        //
        //  ToleranceCells分だけ、Goal近くまで到達したら、強制的にGoal位置まで移動する。
        // その距離とtoleranceCellsを比較する。ToleranceCells - ToleranceCellsに含まれている場合は、強制移動する
        m_finalCellIndex = nextPanel;  // 事前にセットしておく
        // With a tolerance of zero or less, the reel simply lands on the next cell ahead.
        if( toleranceCells > 0 ) {
            nextPanel = (nextPanel + toleranceCells) % m_spriteNames.Count;

            deltaLength += toleranceCells;

            int nextPanelPLUS = nextPanel + m_spriteNames.Count;
            // This reduces to the goal minus the shifted landing cell; a negative value means the
            // goal lies behind it.
            int diffPos = m_goalCellIndex + m_spriteNames.Count - nextPanelPLUS;
            // Wraps large negative differences forward. For example, with ten cells and a
            // tolerance of 3, the bound is -10/3 = -3 in integer division, so a landing cell of 9
            // and a goal of 0 give -9, which becomes 1.
            if( diffPos < -m_spriteNames.Count / toleranceCells ) {
                diffPos += m_spriteNames.Count;
            }
            if( (-toleranceCells <= diffPos) && (diffPos <= toleranceCells) ) {
                // goalCellIndexまで移動するようにdeltaLengthを調整する
                m_finalCellIndex = m_goalCellIndex;
                // A negative difference shortens the run, so the reel stops before the shifted
                // landing cell, exactly on the goal.
                deltaLength += diffPos;
            } else {
                m_finalCellIndex = nextPanel;
            }

            m_diffPosForDebug = diffPos;
        }
        m_finalCellIndex %= m_spriteNames.Count;
        #endregion

        m_stage = Stage.ExtraMove;
        float duration = deltaLength / m_initialSpeed;

        m_extraSpinCtx.beginReelPos = beginReelPos;
        m_extraSpinCtx.endReelPos = m_extraSpinCtx.beginReelPos - deltaLength;
        m_extraSpinCtx.beginTime = m_localTime;
        m_extraSpinCtx.endTime = m_localTime + duration;
    }

    /// <summary>
    /// Covers the automatic moving time plus the shake curve length, not any extra stopping
    /// distance.
    /// </summary>
    public float GetTotalTime() {
        float curveAnimTime = GetCurveAnimTime();
        return m_stageToggleTime + curveAnimTime;
    }

    // datafitなどで、強引にパネルインデックスを補正する。本来はいけない方法ではあるが、やむをえず。
    public void ResetCellIndex( int iCell ) {
        // Snaps the position directly to the cell and makes it the new spin origin without
        // changing the stage.
        m_reelPosition = -iCell;
        m_initialReelPosition = m_reelPosition;
        m_finalCellIndex = iCell;
        mChanged = true;
    }

    public List<UIAtlas.Sprite> sprites {
        get {
            // The list is rebuilt lazily on first access after a change; without an atlas, it
            // stays empty.
            if( m_needBuildSprites ) {
                m_sprites.Clear();
                if( m_atlas != null ) RebuildSprites();
            }
            return m_sprites;
        }
    }

    public UIAtlas atlas {
        get {
            return m_atlas;
        }
        set {
            if( m_atlas == value ) return;
            m_atlas = value;

            // Clearing the atlas also drops the names and disables rebuilding.
            if( m_atlas == null ) {
                m_spriteNames.Clear();
                m_sprites.Clear();
                m_needBuildSprites =  false;
            }
            else {
                material = m_atlas.spriteMaterial;

                // m_spriteNamesに、m_atlas内にないものが含まれていれば、初期化する
                bool clear = false;
                // A single name missing from the new atlas clears the whole name list, and no
                // rebuild is flagged.
                foreach( var spriteName in m_spriteNames ) {
                    if( ! m_atlas.GetListOfSprites().Contains( spriteName ) ) {
                        clear = true;
                    }
                }
                if( clear ) {
                    m_spriteNames.Clear();
                    m_sprites.Clear();
                } else {
                    m_needBuildSprites = true;
                }
            }

            mChanged = true;
        }
    }

    public List<string> spriteNames
    {
        get
        {
            return m_spriteNames;
        }
        set
        {
            // An empty list never replaces the current names; it only clears the built sprites. A
            // different non-empty list is kept by reference, so later changes by the caller affect
            // this reel.
            if( value.Count == 0 ) {
                if( m_spriteNames.Count == 0 ) return;
                m_sprites.Clear();
                mChanged = true;
            }
            else if( m_spriteNames != value ) {
                m_spriteNames = value;
                m_needBuildSprites = true;
                mChanged = true;
            }
        }
    }

    public override Vector2 relativeSize {
        get {
            float scaleY = cachedTransform.localScale.y;
            if( m_prevScaleY != scaleY ) {
                m_prevScaleY = scaleY;
                mChanged = true;
            }
            // The height grows by the extra size on both sides relative to the y scale. For
            // example, a scale of 100 with an extra size of 20 gives 1.4. A scale change also
            // flags a refill, because the fill depends on that scale.
            float vert = (scaleY == 0f)? 1.0f : (scaleY + 2 * m_extraVertSize) / scaleY;
            return new Vector2( 1.0f, vert );
        }
    }

    public AnimationCurveAsset animCurveAsset {
        get {
            return m_animCurveAsset;
        }
        set {
            // The curve duration is cached here and in Awake; the shake stage ends by comparing
            // against this cached value.
            m_animCurveAsset = value;
            m_animCurveTime = GetCurveAnimTime();
        }
    }

    public override void OnFill( BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols ) {
        int blurRecursionNum = 1;
        // Blur copies are drawn only while the reel travels, clamped to 1–100; when stopped, a
        // single sharp copy is drawn.
        if( m_stage == Stage.Moving || m_stage == Stage.ExtraMove ) {
            blurRecursionNum = Mathf.Clamp( m_blurRecursion, 1, 100 );
        }
        for( int blurIdx = 0; blurIdx < blurRecursionNum; ++blurIdx ) {
            InternalFill( verts, uvs, cols, blurRecursionNum, blurIdx );
        }
    }

    public void AdvanceTimeInEditMode( float deltaTime ) {
    }

    public override void Update() {
        base.Update();

        // Base widget updating also runs in edit mode, but the reel only animates while playing.
        if( Application.isPlaying ) {
            OnUpdateInternal( Time.deltaTime );
        }
    }

    /// <summary>
    /// Marks geometry changed even when it returns early with no names or no atlas.
    /// </summary>
    public void RebuildSprites() {
        mChanged = true;
        m_sprites.Clear();

        if( m_spriteNames.Count == 0 ) {
            return;
        }
        if( m_atlas == null ) {
            return;
        }

        material = m_atlas.spriteMaterial;

        foreach( var spriteName in m_spriteNames ) {
            if( string.IsNullOrEmpty( spriteName ) ) {
                // A null entry keeps list indexes aligned with cell indexes; such cells are left
                // blank when drawn.
                m_sprites.Add( null );
                continue;
            }
            UIAtlas.Sprite s = m_atlas.GetSprite( spriteName );
            m_sprites.Add( s );
        }
        // The first entry is null when its name was empty.
        var sprite = m_sprites[ 0 ];
        if( sprite != null ) {
            // Height in pixels; texture-coordinate atlases are scaled by the texture height.
            m_firstSpriteHeight = sprite.outer.height;
            if( atlas.coordinates == UIAtlas.Coordinates.TexCoords ) {
                m_firstSpriteHeight *= m_atlas.texture.height;
            }
        }

        m_needBuildSprites = false;
    }

    private float GetCurveAnimTime() {
        if( m_animCurveAsset && m_animCurveAsset.curve != null && m_animCurveAsset.curve.length > 0 ) {
            // The time of the last key is the length of the shake animation; it is 0 without a
            // usable curve.
            return m_animCurveAsset.curve.keys[ m_animCurveAsset.curve.length - 1 ].time;
        }
        return 0f;
    }

    /// <summary>
    /// Starts idle at cell 0 and caches the curve length.
    /// </summary>
    protected override void Awake() {
        m_localTime = 0f;
        m_stage = Stage.None;
        m_reelPosition = 0f;
        m_animCurveTime = GetCurveAnimTime();
    }

    protected override void OnStart() {
        base.OnStart();
        RebuildSprites();
    }

	private void determineFinalPos()
	{
	}

	/// <summary>
	/// リールの移動、ブレを後処理を実装する。
	/// </summary>
	/// <returns>true if this instance is done; otherwise, false.</returns>
	/// <param name="deltaTime">Delta time.</param>
    private bool OnUpdateInternal( float deltaTime ) {
        // Local time runs from the last StartSpin and is shared by every stage's timing.
        m_localTime += deltaTime;

        // After the toggle time, the reel switches to the extra-spin stage, which is then driven
        // by the stored extra-spin context.
        if( m_stage == Stage.Moving && m_localTime >= m_stageToggleTime ) {
            m_stage = Stage.ExtraMove;
            determineFinalPos();
        }

        if( m_stage == Stage.Moving ) {
            // Constant-speed travel; for example, start 0, speed 10 and 0.25 s give -2.5.
            reelPosition = m_initialReelPosition - m_localTime * m_initialSpeed;
        } else if( m_stage == Stage.StopImmediate || m_stage == Stage.ExtraMove ) {

            float dTime = m_extraSpinCtx.endTime - m_extraSpinCtx.beginTime;
            bool needStopShaking = false;
            // A zero-length run, such as when the reel is already aligned, snaps to the end
            // instead of dividing by zero.
            if( dTime == 0f ) {
                reelPosition = m_extraSpinCtx.endReelPos;
                needStopShaking = true;
            } else {
                // The ratio is clamped, so a late frame never overshoots the end position;
                // reaching 1 starts the shake.
                float ratio = Mathf.Clamp( (m_localTime - m_extraSpinCtx.beginTime) / dTime, 0f, 1f );
                reelPosition = Mathf.Lerp( m_extraSpinCtx.beginReelPos, m_extraSpinCtx.endReelPos, ratio );
                if( ratio == 1f ) {
                    needStopShaking = true;
                }
            }
            if( needStopShaking ) {
                m_stage = Stage.StopShakingAnim;
                m_shakingStartTime = m_localTime;
            }
        } else if( m_stage == Stage.StopShakingAnim ) {
            float animTime = m_localTime - m_shakingStartTime;

            // Without a curve asset, the position is left where the run ended; an empty curve
            // snaps to the final cell.
            if( m_animCurveAsset != null && m_animCurveAsset.curve != null ) {
                int curveLen = m_animCurveAsset.curve.length;
                if( curveLen > 0 ) {
                    float animDiff = m_animCurveAsset.curve.Evaluate( animTime );
                    // The curve value is an offset in cells around the landing cell.
                    reelPosition = -(m_finalCellIndex + animDiff);

                } else {
                    reelPosition = -m_finalCellIndex;
                }
            }

            // Moving to None here is what makes the callbacks fire only once per stop.
            if( animTime > m_animCurveTime ) {
                m_stage = Stage.None;

                if( reelStopCallback != null ) {
                    reelStopCallback();
                }
                if( reelStopCallback2 != null ) {
                    reelStopCallback2( m_reelId );
                }
            }
        }

        // Rebuilds flagged by property changes are done here, once per frame.
        if( m_needBuildSprites ) {
            RebuildSprites();
        }
        return false;
    }

    void fillReelCellVert( int i, float yoffset, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols, float blurAlphaWeight ) {
        // The drawable band runs from local y 0 down to minus its full height, the unit cell plus
        // the extra size on both sides.
        float extraVert = m_extraVertSize / cachedTransform.localScale.y;
        float orgHeight = 1 + extraVert * 2 ;
        float drawMinY = 0;
        float drawMaxY = -orgHeight;
        Texture2D tex = mainTexture as Texture2D;
        UIAtlas.Sprite sp = sprites[ i ];
        // Blank cells add no vertices, so the vertex, uv and colour lists stay the same length.
        if( sp == null ) return;

        Rect rect = sp.outer;
        if( m_atlas.coordinates == UIAtlas.Coordinates.Pixels ) {
            rect = NGUIMath.ConvertToTexCoords( rect, tex.width, tex.height );
        }

        Vector2 uv0 = new Vector2( rect.xMin, rect.yMin );
        Vector2 uv1 = new Vector2( rect.xMax, rect.yMax );    // it is upside down currentlly

        float localY1 = 0 + yoffset;
        float localY0 = -1 + yoffset;

        float drawY1 = Mathf.Clamp( localY1, drawMaxY, drawMinY );
        float drawY0 = Mathf.Clamp( localY0, drawMaxY, drawMinY );
        // A cell completely outside the band collapses to zero height and is skipped.
        if( drawY1 == drawY0 ) return;

        // A half-texel inset keeps sampling from bleeding into neighbouring atlas sprites.
        float texHalfPixelSizeV = m_atlas.texture.texelSize.y * 0.5f;   // v方向のハーフピクセル
        // The uv coordinates are cut in proportion to the clipping. For an unclipped cell, the top
        // gets yMax minus half a texel and the bottom gets yMin plus half a texel.
        uv1.y = rect.yMin - texHalfPixelSizeV + (rect.height) * (drawY1 - localY0) / 1f;
        uv0.y = rect.yMax + texHalfPixelSizeV - (rect.height) * (localY1 - drawY0) / 1f;

        // Each quad spans widget x 0 to 1, listed in the same corner order as the uvs below.
        verts.Add( new Vector3( 1f, drawY1, 0f ) );
        verts.Add( new Vector3( 1f, drawY0, 0f ) );
        verts.Add( new Vector3( 0f, drawY0, 0f ) );
        verts.Add( new Vector3( 0f, drawY1, 0f ) );

        uvs.Add( uv1 );
        uvs.Add( new Vector2( uv1.x, uv0.y ) );
        uvs.Add( uv0 );
        uvs.Add( new Vector2( uv0.x, uv1.y ) );

        Color c = color;
        // Only colour is scaled, not alpha, so the blur copies blend without turning transparent.
        if( blurAlphaWeight != 1f ) {
            c.r = color.r * blurAlphaWeight;
            c.g = color.g * blurAlphaWeight;
            c.b = color.b * blurAlphaWeight;
        }
        cols.Add( c );
        cols.Add( c );
        cols.Add( c );
        cols.Add( c );
    }

    /// <summary>
    /// A floor-based modulo that, unlike %, stays in [0, b) for negative input; for example,
    /// Mod(-1.5, 5) = 3.5.
    /// </summary>
    float Mod( float a, float b ) {
        return (float)(a - (Mathf.Floor( a / b ) * b));
    }

    void InternalFill( BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols, int blurRecursion, int blueIter ) {
        // Needs built sprites, a texture and a non-zero y scale; otherwise nothing is drawn.
        if( this.m_sprites.Count == 0 ) {
            return;
        }

        Texture2D tex = this.mainTexture as Texture2D;
        if( tex == null ) {
            return;
        }

        float scaleY = cachedTransform.localScale.y;

        if( scaleY == 0 ) return;

        float blurSparse = 0f;
        if( blurRecursion != 0 ) {
            // Each blur copy is shifted down the strip by its iteration number over the scale, so
            // copy 0 sits at the true position.
            blurSparse = blueIter / scaleY;
            if( m_blurSparse > 0f ) {
                blurSparse *= m_blurSparse;
            }
        }
        // Copies share the brightness equally; for example, 4 copies each get 0.25.
        float blurAlphaWeight = 1f/blurRecursion;

        float extraVert = m_extraVertSize / scaleY;

        float yoffset = -extraVert;
        // Only the position modulo the cell count matters for drawing, because the strip repeats.
        float nextYOffset = Mod( m_reelPosition, m_spriteNames.Count );
        float remandVert = nextYOffset; // remandVert = [0, m_spriteNames.count)
        yoffset += remandVert;

        yoffset += blurSparse;

        int numPanels = m_spriteNames.Count;

        float extraVertSize = m_extraVertSize / scaleY;
        extraVertSize = Mathf.Min( extraVertSize, 1000f );  // 必要なパネル数の計算では、extraVertSize は1000以下になるように。
        float orgHeight = 1 + extraVertSize * 2;
        extraVertSize -= remandVert;

        // Picks the cell slots that can overlap the band. For example, with five cells, no extra
        // size and position -1, the remainder is 4 and the range is -5 to -4, where slot -4 maps
        // to image 1 and fills the band.
        int endIPanel = Mathf.CeilToInt( extraVertSize );
        int beginIPanel = Mathf.CeilToInt( extraVertSize - orgHeight );
        if( (endIPanel - beginIPanel) > 1000 ) {    // そんなに縦の物理パネルは不要である
            endIPanel = beginIPanel + 1000;
        }
        // The loop is capped at 1001 slots whatever the scale.
        for( int iPanel = beginIPanel; iPanel <= endIPanel; ++iPanel ) {
            float yOffset2 = yoffset + iPanel;

            int imageIndex = iPanel;
            // C# % can be negative, so the index is wrapped into the list.
            imageIndex %= numPanels;
            if( imageIndex < 0 ) {
                imageIndex += numPanels;
            }
            fillReelCellVert( imageIndex, yOffset2, verts, uvs, cols, blurAlphaWeight );
        }
    }

    public override Vector2 pivotOffset {
        get {
            Vector2 v = Vector2.zero;

            if( this.m_sprites == null ) {
                return v;
            }

            // Returns zero x for left-side pivots, -0.5 for the centre column and -1 for the
            // right; the y value is 0.5 for the middle row and 1 for the bottom.
            Pivot pivot = base.pivot;
            if( pivot == Pivot.Top || pivot == Pivot.Center || pivot == Pivot.Bottom) {
                v.x = -0.5f;
            } else if ( pivot == Pivot.TopRight || pivot == Pivot.Right || pivot == Pivot.BottomRight ) {
                v.x = -1f;
            } else {
                v.x = 0f;
            }

            if ( pivot == Pivot.Left || pivot == Pivot.Center || pivot == Pivot.Right) {
                v.y = 0.5f;
            } else if ( pivot == Pivot.BottomLeft || pivot == Pivot.Bottom || pivot == Pivot.BottomRight ) {
                v.y = 1f;
            } else {
                v.y = 0f;
            }

            return v;
        }
    }

    public override void MakePixelPerfect() {
        // Sizes the widget to the first sprite's pixel size times the atlas pixel size, then snaps
        // the position.
        if( this.m_sprites == null || m_sprites.Count == 0 ) {
            return;
        }

        Texture tex = this.mainTexture;
        Vector3 localScale = cachedTransform.localScale;

        if( tex != null ) {
            var sprite = m_sprites[ 0 ];
            if( sprite != null ) {
                Rect rect = sprite.outer;
                if( atlas.coordinates == UIAtlas.Coordinates.TexCoords ) {
                    rect = NGUIMath.ConvertToPixels( sprite.outer, tex.width, tex.height, true );
                }
                float pixelSize = atlas.pixelSize;

                localScale.x = Mathf.RoundToInt( rect.width * pixelSize );
                localScale.y = Mathf.RoundToInt( rect.height * pixelSize );
                localScale.z = 1f;

                cachedTransform.localScale = localScale;
            }
        }

        int intX = Mathf.RoundToInt( localScale.x );
        int intY = Mathf.RoundToInt( localScale.y );

        Vector3 pos = cachedTransform.localPosition;
        pos.z = Mathf.RoundToInt( pos.z );
        // Odd sizes that are centred on an axis are placed on half pixels; for example, a width of
        // 33 with a Center pivot gives x = floor(x) + 0.5.
        if( ( intX % 2 == 1 ) && ( ( pivot == Pivot.Top ) || ( pivot == Pivot.Center ) || ( pivot == Pivot.Bottom ) ) ) {
            pos.x = Mathf.Floor( pos.x ) + 0.5f;
        } else {
            pos.x = Mathf.Round( pos.x );
        }

        if( ( intY % 2 == 1 ) && ( ( pivot == Pivot.Left ) || ( pivot == Pivot.Center ) || ( pivot == Pivot.Right ) ) ) {
            pos.y = Mathf.Ceil( pos.y ) - 0.5f;
        } else {
            pos.y = Mathf.Round( pos.y );
        }

        cachedTransform.localPosition = pos;
    }

    /// <summary>
    /// Material used by the atlas.
    /// </summary>

    override public Material material {
        get {
            Material mat = base.material;

            // When no material is set, the getter takes the atlas material and flags a sprite
            // rebuild as a side effect.
            if( mat == null ) {
                mat = ( m_atlas != null ) ? m_atlas.spriteMaterial : null;
                this.m_sprites.Clear();
                material = mat;
                m_needBuildSprites = true;
            }
            return mat;
        }
    }

    /// <summary>
    /// Filled by the stop calls and read by the stopping run and the remaining-time query.
    /// </summary>
    private struct ExtraSpinCtx {
        public float beginTime;
        public float endTime;
        public float beginReelPos;
        public float endReelPos;
    }
}
