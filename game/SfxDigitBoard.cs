/*
 * Draws a number as a row of atlas digit sprites in one NGUI widget, optionally led by a caption
 * sprite and a minus sprite, and can wind a float counter toward a target at a set speed. The
 * setters store the magnitude and sign, then _RebuildContent turns the shown value into sprite
 * names, looks up the sprites and measures their pixel bounds. relativeSize and OnFill turn those
 * bounds into unit-height quads. Update either rebuilds when the number changed or, in winding
 * mode after a delay, steps the counter each frame, rebuilding and driving a looping sound through
 * the shared sound manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Custom/Sfx Digit Board")]
[ExecuteInEditMode]
public class SfxDigitBoard : UIWidget
{
	[SerializeField] long m_number = 0L;
	/// <summary>
	/// Starts at long.MinValue so the first Update sees a change; afterwards it holds the number
	/// used by the last rebuild.
	/// </summary>
	long m_lastNumber = long.MinValue;
	/// <summary>
	/// Running counter for winding mode; it moves toward m_number and is truncated to a long when
	/// shown.
	/// </summary>
	float m_windingNumber = 0f;

	[SerializeField] bool m_startFromZero = true;
	[SerializeField] bool m_isWindingMode = false;
	[SerializeField] UIAtlas m_atlas;
	[SerializeField] string m_digitSpriteNamePrefix = string.Empty;
	[SerializeField] string m_captionSpriteName = string.Empty;
	[SerializeField] AudioClip m_windingAudioClip;
	[SerializeField] float m_windingSpeed = 1;
	[SerializeField] float m_windingDelayTime;
	[SerializeField] float m_gap = 0;

	/// <summary>
	/// Pixel size of the whole sprite row: summed widths by the tallest height.
	/// </summary>
	protected Rect m_uvBounds;
	protected bool m_hasCapSprite = false;
	/// <summary>
	/// Share of the row width taken by the caption, e.g. a 60 px caption and three 20 px digits
	/// give 60/120 = 0.5.
	/// </summary>
	protected float m_capSpriteWidthRate = 0;
	protected List<UIAtlas.Sprite> m_sprites = new List<UIAtlas.Sprite>();
	/// <summary>
	/// Sign kept apart from m_number, which holds the magnitude.
	/// </summary>
	bool m_isMinus = false;
	/// <summary>
	/// Seconds since the last number or winding change, compared with m_windingDelayTime before
	/// winding starts.
	/// </summary>
	float m_localTime = 0;


	private const long kMaxAvailableNumber = 100000000;

	bool m_needRebuildContent = true;

	public UIAtlas atlas
	{
		get
		{
			return m_atlas;
		}
		set
		{
			if (m_atlas != value)
			{
				m_atlas = value;
				m_needRebuildContent = true;
				m_sprites.Clear();
				material = (m_atlas != null) ? m_atlas.spriteMaterial : null;
				_RebuildContent();
			}
		}
	}

	public AudioClip windingAudioClip
	{
		get { return m_windingAudioClip; }
		set { m_windingAudioClip = value; }
	}

	protected override void Enable()
	{
		base.Enable();

		// Re-enabling a winding board that starts from zero makes it count up from 0 again.
		if (m_isWindingMode && m_startFromZero)
		{
			m_windingNumber = 0;
		}
	}

	void OnDisable()
	{
		material = null;
		if (panel != null) { panel.RemoveWidget(this); panel = null; }
		Disable();
	}

	void OnDestroy ()
	{
		StopAudio();

		if (panel != null) { panel.RemoveWidget(this); panel = null; }
	}


	void StopAudio()
	{
		if (ClientViewConst._soundMgrCtrl != null)
		{
			if (ClientViewConst._soundMgrCtrl._effectloopSound2)
			{
				ClientViewConst._soundMgrCtrl.StopLoopEffectSound2();
			}
		}
	}

	void _RebuildContent()
	{
		// Escape
		m_sprites.Clear();
		m_hasCapSprite = false;
		m_capSpriteWidthRate = 0;

		// With no atlas or material the sprite list stays empty, m_uvBounds keeps its old value
		// and m_needRebuildContent stays set, so Update keeps trying.
		if (m_atlas == null || material == null)
		{
			return;
		}

		// Build sprite names
		List<string> spriteNames = _BuildSpriteNames();

		// Build sprites
		_BuildSprites(spriteNames);

		// Update UV region.
		_UpdateUVBounds();

		// Recording the number and clearing the flag stops Update from rebuilding again next
		// frame.
		m_lastNumber = m_number;
		m_needRebuildContent = false;
		mChanged = true;
	}

	List<string> _BuildSpriteNames()
	{
		List<string> names = new List<string>();

		// In winding mode the shown value is the truncated running counter until it reaches the
		// target, then the target itself.
		long number = (m_isWindingMode && !isEndWinding) ? (long)m_windingNumber : m_number;

		// Peels digits from the least significant up, inserting each at the front: 405 gives
		// prefix+"4", prefix+"0", prefix+"5", and 0 still yields one "0" because the digit is
		// added before the < 10 check.
		const int kMaxRank = 100;
		for (int iii = 0; iii < kMaxRank; ++iii)
		{
			long rank = number % 10;
			names.Insert(0, m_digitSpriteNamePrefix + rank.ToString());

			if (number < 10) { break; }
			number /= 10;
		}

		// Order ends up caption, minus, digits; _UpdateUVBounds and relativeSize expect the
		// caption at index 0.
		if(m_isMinus){
			names.Insert(0, string.Format("{0}{1}", m_digitSpriteNamePrefix, "-"));
		}

		// Any caption name other than the literal "None" is inserted and counted as a caption.
		if (m_captionSpriteName != "None")
		{
			names.Insert(0, m_captionSpriteName);
			m_hasCapSprite = true;
		}

		return names;
	}
	void _BuildSprites(List<string> names)
	{
		m_sprites.Clear();
		foreach (string name in names)
		{
			// Null lookups stay in the list; _UpdateUVBounds and OnFill skip them.
			m_sprites.Add(m_atlas.GetSprite(name));
		}
	}

	void _UpdateUVBounds()
	{
		// Update Region
		float totalWidth = 0;
		float maxHeight	 = 0;

		m_capSpriteWidthRate = 0;
		float capSpriteWidth = 0;

		for (int iii = 0; iii < m_sprites.Count; ++iii)
		{
			UIAtlas.Sprite sprite = m_sprites[iii];
			if (sprite == null)
			{
				continue;
			}

			totalWidth += sprite.outer.width;

			if (m_hasCapSprite && iii == 0)
			{
				capSpriteWidth = sprite.outer.width;
			}
			maxHeight = Mathf.Max (maxHeight, sprite.outer.height);
		}

		m_capSpriteWidthRate = capSpriteWidth/totalWidth;	// x : 1 = capSpriteWidth : totalWidth 

		m_uvBounds = new Rect (0, 0, totalWidth, maxHeight);
		// Bounds are kept in pixels, so TexCoords atlases have their normalised widths converted
		// with the main texture's size.
		if (m_atlas.coordinates == UIAtlas.Coordinates.TexCoords)
		{
			Texture texture = base.mainTexture;
			m_uvBounds = NGUIMath.ConvertToPixels (m_uvBounds, texture.width, texture.height, true);
		}
	}

	public string captionSpriteName
	{
		get
		{
			return m_captionSpriteName;
		}
		set
		{
			{
				m_captionSpriteName	= value;
				_RebuildContent ();
			}
		}
	}

	public long number
	{
		get
		{
			if(m_isMinus){
				return m_number * -1;
			}else{
				return m_number;
			}
		}
		set
		{
			if (m_startFromZero)
			{
				m_windingNumber = 0;
			}

			CheckMinus(value);
			// Math.Abs throws OverflowException for long.MinValue; other negatives are stored as
			// magnitude with m_isMinus set.
			m_number = Math.Abs(value);
			m_localTime = 0;
			_RebuildContent ();
		}
	}

	public bool isEndWinding
	{
		// Exact float comparison works because updateWinding clamps the counter to exactly the
		// target when it overshoots.
		get {return ((float)m_number == m_windingNumber);}
	}

	public bool startFromZero
	{
		get
		{ 
			return m_startFromZero;
		}
		set
		{
			m_startFromZero = value;
		}
	}

	public bool windingMode
	{
		get
		{ 
			return m_isWindingMode;
		}
		set
		{
			m_isWindingMode = value;

			if (m_startFromZero)
			{
				m_windingNumber = 0;
			}

			_RebuildContent ();
		}
	}

	public float windingSpeed
	{
		get
		{ 
			return m_windingSpeed;
		}
		set
		{
			m_windingSpeed = value;
		}
	}
	public float windingDelayTime
	{
		get
		{ 
			return m_windingDelayTime;
		}
		set
		{
			m_windingDelayTime = value;
		}
	}

	public float gap
	{
		get { return m_gap; }
		set { 
			{
				m_gap = value; 
				_RebuildContent();
			}
		}
	}

	public void SetNumber(long num)
	{
		CheckMinus(num);
		m_number = Math.Abs(num);

		// Jumps the counter straight to the target; nothing is rebuilt here, and Update picks up
		// the change through m_lastNumber.
		m_windingNumber = m_number;

		m_localTime = 0;

		if(!windingMode){
			StopAudio();
		}
	}

	public void SetNumberWindingSmart(long num, float basicSpeed = 0.1f, float maxTimeout = 3f)
	{
		// Duration grows with magnitude and is capped: with the defaults, 20 winds for 2 s and
		// 1000 for 3 s.
		float diff = Math.Abs(num)*basicSpeed;
		diff = Math.Min(maxTimeout, diff);

		SetNumberWinding(num, diff);
	}

	public void SetNumberWinding(long num, float windingTimeout)
	{
		long tmp = Math.Abs(num);
		// Distance is the full magnitude when starting from zero, else the gap from the current
		// counter; 0 to 500 over 2 s gives 250 per second, and the 0.001 floor keeps a zero
		// timeout from dividing by zero.
		float diff = (m_startFromZero)? tmp : Mathf.Abs(m_windingNumber - tmp);
		float basicSpeed = diff / Mathf.Max(windingTimeout, 0.001f);

		SetNumberWindingWithSpeed(num, basicSpeed);		
	}

	public void SetNumberWindingWithSpeed(long num, float windingSpeed)
	{
		m_isWindingMode = true;

		CheckMinus(num);
		
		m_number = Math.Abs(num);
		if (m_startFromZero)
		{
			m_windingNumber = 0;
		}

		m_windingSpeed = windingSpeed;
		m_localTime = 0;

		_RebuildContent();
	}

	// SfxDigitBoard will add the sfx name prefix to render the digit. e.g
	// You have to put name array looked likes this
	// _Gauge_Num_0 ,_Gauge_Num_1, 0_Gauge_Num_2, ... '_Gauge_Num_9'
	// And Set '_Gauge_Num_' to sfx name prefix.
	public string digitSpriteNamePrefix
	{
		get { return m_digitSpriteNamePrefix; }
		set { m_digitSpriteNamePrefix = value; _RebuildContent();}
	}

	// Material used by the widget.
	public override Material material
	{
		get
		{
			// With no material set, the atlas material is assigned lazily and the content rebuilt.
			Material mat = base.material;

			if (mat == null)
			{
				mat = (m_atlas != null) ? m_atlas.spriteMaterial : null;
				material = mat;
				_RebuildContent();
			}
			return mat;
		}
	}

	public override void MakePixelPerfect()
	{
		Texture tex = mainTexture;
		Vector3 scale = cachedTransform.localScale;
		if (tex != null && m_sprites.Count > 0 && m_sprites[0] != null)
		{
			if (m_needRebuildContent) _RebuildContent();

			// Geometry is one unit high, so a uniform scale of the row height times the atlas
			// pixel size (40 px at size 1 gives 40) draws it at native size.
			scale.x = Mathf.RoundToInt(m_uvBounds.height * atlas.pixelSize);
			scale.y = scale.x;
			scale.z = 1.0f;

			cachedTransform.localScale = scale;
		}

		int x = Mathf.RoundToInt(scale.x);
		int y = Mathf.RoundToInt(scale.y);

		Vector3 pos = cachedTransform.localPosition;
		pos.z = Mathf.RoundToInt(pos.z);

		// Odd sizes with a horizontally centred pivot sit on half pixels so edges land on pixel
		// boundaries; y does the same for vertically centred pivots.
		if (x % 2 == 1 && (pivot == Pivot.Top || pivot == Pivot.Center || pivot == Pivot.Bottom)) 
		{
			pos.x = Mathf.Floor(pos.x) + 0.5f;
		}
		else 
		{
			pos.x = Mathf.Round(pos.x);
		}

		if (y % 2 == 1 && (pivot == Pivot.Left || pivot == Pivot.Center || pivot == Pivot.Right))
		{
				pos.y = Mathf.Ceil(pos.y) - 0.5f;
		}
		else 
		{
			pos.y = Mathf.Round(pos.y);
		}

		cachedTransform.localPosition = pos;
	}

	protected override void OnStart()
	{
			if (m_atlas != null)
			{
				_RebuildContent ();
			}
	}

	// Update

	public override void Update()
	{
		base.Update();

		if (m_isWindingMode)
		{
			m_localTime += Time.deltaTime;

			// Winding begins only m_windingDelayTime seconds after a setter reset m_localTime.
			if (m_localTime >= m_windingDelayTime)
			{
				updateWinding ();
			}
		}
		else if (m_lastNumber != m_number || m_needRebuildContent)
		{
			_RebuildContent ();
		}
	}

	bool updateWinding ()
	{
		// The loop sound is requested every frame while the counter differs from the target and
		// stopped once it matches.
		if ((float)m_number == m_windingNumber)
		{
			StopAudio();
		}
		else
		{
			if (m_windingAudioClip && Application.isPlaying)
			{
				ClientViewConst._soundMgrCtrl.PlayLoopEffectSound2(m_windingAudioClip);
			}
		}

		if (m_lastNumber != m_number || (float)m_number != m_windingNumber || m_needRebuildContent)
		{
			// Step is speed × deltaTime, e.g. 250/s at 0.02 s moves 5, and the clamp stops any
			// overshoot past the target.
			bool upper = (m_number >= m_windingNumber)? true: false;

			float gap = m_windingSpeed * Time.deltaTime;
			if (upper)
			{
				m_windingNumber += gap;

				if (m_windingNumber > m_number)
				{
					m_windingNumber = m_number;
				}
			}
			else
			{
				m_windingNumber -= gap;

				if (m_windingNumber < m_number)
				{
					m_windingNumber = m_number;
				}
			}

			_RebuildContent();

			return true;
		}

		return false;
	}
	void CheckMinus(long number){
		if(number < 0){
			m_isMinus = true;
		}else{
			m_isMinus = false;
		}
	}

	// Virtual Overrider

	public override Vector2 relativeSize {  get {
			// Zero height means nothing was measured; returning Vector2.one avoids dividing by it.
			if(m_uvBounds.height == 0) return Vector2.one; 

		 	float width = m_uvBounds.width;
			if (m_hasCapSprite)
			{
				if (m_sprites.Count > 0)
				{
					// With a caption, n digits get n gaps (one after the caption); without, n
					// sprites get n − 1, e.g. three sprites with gap 0.2 widen by (3 + 0.4) / 3.
					float layerSpriteWidth = width * (m_capSpriteWidthRate);
					float numberSpriteWidth = width * (1f - m_capSpriteWidthRate);

					int numberSpriteCount = m_sprites.Count - 1;
					numberSpriteWidth *= (numberSpriteCount + (numberSpriteCount * m_gap)) / (numberSpriteCount);

					width = layerSpriteWidth + numberSpriteWidth;
				}
			}
			else
			{
				if (m_sprites.Count > 0)
				{
					width *= (m_sprites.Count + ((m_sprites.Count - 1) * m_gap)) / m_sprites.Count;
				}
			}

			float ratio = width / m_uvBounds.height;
			ratio = Math.Max(0f, ratio);

			return new Vector2 (ratio, 1f);
	} }

	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		if (m_uvBounds.width == 0 || m_uvBounds.height == 0)
		{
			return;
		}

		float offsetX = 0;
		// Each quad is one unit high and its pixel width divided by the row height wide, e.g. 30
		// px in a 40 px row gives 0.75.
		float scale_unit = 1f/m_uvBounds.height;

		Texture tex = base.mainTexture;

		for (int iii = 0; iii < m_sprites.Count; ++iii)
		{
			UIAtlas.Sprite sprite = m_sprites[iii];
			if (sprite == null)
			{
				continue;
			}

			Rect outer = sprite.outer;
			Rect uv = outer;
			// Pixel atlases need normalised UVs and TexCoords atlases need the rect in pixels for
			// the width, so each branch converts the other form.
			if (m_atlas.coordinates == UIAtlas.Coordinates.Pixels)
			{
				uv = NGUIMath.ConvertToTexCoords(uv, tex.width, tex.height);
			}
			else
			{
				outer = NGUIMath.ConvertToPixels(outer, tex.width, tex.height, true);
			}
			
			Vector2 min = new Vector2(uv.xMin, uv.yMin);
			Vector2 max = new Vector2(uv.xMax, uv.yMax);

			float scale = outer.width * scale_unit;
			// Gap before every sprite but the first is m_gap times that sprite's scaled width,
			// matching relativeSize.
			if(iii != 0) offsetX += m_gap * scale;

			// Corners run top-right, bottom-right, bottom-left, top-left from y 0 down to −1, and
			// the UVs follow the same order.
			verts.Add(new Vector3(offsetX + scale, 0f	, 0));
			verts.Add(new Vector3(offsetX + scale, -1f	, 0));
			verts.Add(new Vector3(offsetX + 0, -1f	, 0));
			verts.Add(new Vector3(offsetX + 0, 0	, 0));
				
			uvs.Add(max);
			uvs.Add(new Vector2(max.x, min.y));
			uvs.Add(min);
			uvs.Add(new Vector2(min.x, max.y));
			cols.Add(color);
			cols.Add(color);
			cols.Add(color);
			cols.Add(color);

			offsetX += scale;
		}
	}
}
