/*
 * Draws a screen-covering colored quad in front of the camera and fades its alpha over time. A
 * static table keeps one fader per layer. GetInstance creates a fader on demand and parents it
 * under a camera. Awake and OnDestroy keep the table current for faders that already have a layer.
 * StartFade and SetColorNow record the target, Update interpolates alpha each frame, and
 * UpdateMesh writes the color into vertex colors and hides the renderer at zero alpha.
 */
using System ;
using UnityEngine;

[ExecuteInEditMode]
public class SfxScreenFader : MonoBehaviour
{
	// インタフェース
	public float m_currAlpha ;
	/// <summary>
	/// Alpha when the current fade began; Update interpolates from here toward m_wantAlpha.
	/// </summary>
	public float m_prevAlpha ;
	public float m_wantAlpha ;
	public Color m_colorRGB = Color.clear ;
	
	public SfxLayerType m_layer = SfxLayerType.Null ;
	// クラス変数
	float m_lerpTimer ;
	/// <summary>
	/// Reciprocal of the fade duration, so m_lerpTimer reaches 1 after that many seconds.
	/// </summary>
	float m_fadeSpeed ;
	/// <summary>
	/// Set by StartFade or SetColorNow so that Start does not reset values chosen before it ran.
	/// </summary>
	bool m_fadeRequested ;
	
	void  Reset () {
		m_colorRGB = Color.clear ;
		m_currAlpha = m_prevAlpha = m_wantAlpha = 0.0f ;
		m_lerpTimer = 0.0f ;
		m_fadeSpeed = 0.0f ;
	}
	
	/// <summary>
	/// Applies color and alpha at once with no fade, and only when the RGB or the target alpha
	/// differs.
	/// </summary>
	public void SetColorNow( Color color )
	{
		if( m_colorRGB.r != color.r || m_colorRGB.g != color.g || m_colorRGB.b != color.b || m_wantAlpha != color.a ){
			m_colorRGB = color ;
			m_wantAlpha = m_currAlpha = color.a ;
			m_fadeRequested = true ;
			UpdateMesh() ;
		}
	}
	
	// フェード開始
	public void  StartFade ( Color colorRGB, float wantAlpha, float timeout ) {
		bool changeFlag = false ;
		m_fadeRequested = true ;
		if( m_colorRGB.r != colorRGB.r || m_colorRGB.g != colorRGB.g || m_colorRGB.b != colorRGB.b ){
			m_colorRGB = colorRGB ;
			changeFlag = true ;
		}
		
		m_wantAlpha = wantAlpha ;
		
		// A zero timeout jumps straight to the target. Any other timeout starts a fade from the
		// current alpha, with the duration floored at 0.0001 so the speed stays finite. For
		// example, timeout 0.5 gives speed 2, so the fade ends after half a second.
		if( timeout == 0.0f ){
			m_prevAlpha = m_currAlpha = m_wantAlpha ;
			changeFlag = true ;
		}else{
			m_prevAlpha = m_currAlpha ;
			m_fadeSpeed = 1.0f / Mathf.Max( timeout, 0.0001f ) ;
			m_lerpTimer = 0.0f ;
		}
		
		// A fade that only changes alpha skips the mesh update here; Update handles it each frame.
		if( changeFlag ){
			UpdateMesh() ;
		}
	}
	
	// -- インスタンス管理 --
	const int MAX_LAYER = 3 ;
	
	/// <summary>
	/// Any type other than the three fader layers, including Null, maps to slot 0.
	/// </summary>
	static int ConvLayerToFaderIndex( SfxLayerType type )
	{
		switch( type ){
		case SfxLayerType.ScreenFader0 : return 0 ;
		case SfxLayerType.ScreenFader1 : return 1 ;
		case SfxLayerType.ScreenFader2 : return 2 ;
		}
		return 0 ;
	}
	
	static string[] m_objNames = new string[]{ "_ScreenFader(Layer0)_", "_ScreenFader(Layer1)_", "_ScreenFader(Layer2)_" } ;
	static SfxScreenFader[] s_instances = new SfxScreenFader[ MAX_LAYER ] ;
	/// <summary>
	/// Reuses the fader stored for this layer. Unity's bool check also treats a destroyed fader as
	/// missing. Otherwise builds a named object at the layer's z offset, parents it to the first
	/// camera found and registers it.
	/// </summary>
	public static SfxScreenFader GetInstance( SfxLayerType type )
	{
		int index = ConvLayerToFaderIndex( type ) ;
		
		if( !s_instances[ index ] ){
			GameObject go = null ;
			go = new GameObject( m_objNames[ index ] ) ;
			float z = SfxUtil.Z_SFX_FADER_LAYER0 ;
			switch( type ){
			case SfxLayerType.ScreenFader1 : z = SfxUtil.Z_SFX_FADER_LAYER1 ; break ;
			case SfxLayerType.ScreenFader2 : z = SfxUtil.Z_SFX_FADER_LAYER2 ; break ;
			}
			
			Camera cam = FindObjectOfType( typeof( Camera ) ) as Camera ;
			if( cam ){
				go.transform.parent = cam.transform ;
			}
			
			go.transform.localPosition = new Vector3( 0.0f, 0.0f, z ) ;
			SfxScreenFader sf = go.AddComponent<SfxScreenFader>() ;
			sf.m_layer = type ;
			s_instances[ index ] = sf ;
		}
		return s_instances[ index ] ;
	}
	
	/// <summary>
	/// A fader placed in the scene with its layer set takes over that slot. For faders built by
	/// GetInstance, AddComponent runs Awake before m_layer is assigned, so Awake sees Null and
	/// GetInstance fills the slot itself.
	/// </summary>
	void  Awake () {
		if( m_layer != SfxLayerType.Null ){
			int index = ConvLayerToFaderIndex( m_layer ) ;
			s_instances[ index ] = this ;
		}
	}
	
	void  OnDestroy () {
		if( m_layer != SfxLayerType.Null ){
			int index = ConvLayerToFaderIndex( m_layer ) ;
			s_instances[ index ] = null ;
		}
	}
	
	// -- ここから本物の処理 --
	Material m_material ;
	Mesh m_mesh ;
	
	Vector3[] verts = new Vector3[ 4 ] ;
	int[] indices = new int[ 6 ] ;
	Color[] colors = new Color[ 4 ] ;
	MeshFilter m_filter ;
	MeshRenderer m_renderer ;
	
	void  Start () {
		if( !m_fadeRequested ){
			Reset() ;
		}
		
		m_camera = FindObjectOfType( typeof( Camera ) ) as Camera ;
		if( m_camera ){
			transform.localScale = new Vector3( 1024.0f, 1280.0f, 0.0f ) ;
		}
		
		// レイヤーを指定するとアルファブレンド設定が変わるシェーダー

		String shaderStr = ( m_layer == SfxLayerType.ScreenFader0 ) ? "Custom/ScreenFader_Layer0" : "Custom/ScreenFader_Layer1" ;
		
		// Layer 0 uses its own shader, and every other layer uses the Layer1 shader.
		Shader shader = Shader.Find( shaderStr ) ;

		if( !shader ){
			Debug.Log( "no diffuse shader" ) ;
		}
		m_material = new Material( shader ) ;
	
		// componentに追加する
		m_filter = gameObject.GetComponent<MeshFilter>() ;
		if( !m_filter ){
			m_filter = gameObject.AddComponent<MeshFilter>() ;
		}
		m_renderer = gameObject.GetComponent<MeshRenderer>() ;
		if( !m_renderer ){
			m_renderer = gameObject.AddComponent<MeshRenderer>() ;
		}
		
		// フェード用マテリアル
		m_renderer.material = m_material ;
		
		// 板ポリ作成
		m_mesh = new Mesh() ;
		
		// Unit quad with corners clockwise from top right; triangles 0-1-2 and 2-3-0 cover it.
		verts[ 0 ] = new Vector3( 0.5f, 0.5f, 0.0f ) ;
		verts[ 1 ] = new Vector3( 0.5f, -0.5f, 0.0f ) ;
		verts[ 2 ] = new Vector3( -0.5f, -0.5f, 0.0f ) ;
		verts[ 3 ] = new Vector3( -0.5f, 0.5f, 0.0f ) ;

		// フェードの色
		Color col = new Color( 0, 0, 0, m_currAlpha ) ;
		colors[ 0 ] = col ;
		colors[ 1 ] = col ;
		colors[ 2 ] = col ;
		colors[ 3 ] = col ;

		// 頂点インデックス
		indices[ 0 ] = 0 ;
		indices[ 1 ] = 1 ;
		indices[ 2 ] = 2 ;
		indices[ 3 ] = 2 ; 
		indices[ 4 ] = 3 ; 
		indices[ 5 ] = 0 ;
		
		// メッシュに対してデータ設定
		m_mesh.vertices = verts ;
		m_mesh.triangles = indices ;
		m_mesh.colors = colors ;
		
		m_mesh.RecalculateBounds() ;
		
		// ぽりごんに対してメッシュ割当て
		m_filter.mesh = m_mesh ;
		
		// Starts with the renderer off when alpha is 0.
		m_renderer.enabled = ( m_currAlpha == 0.0f ) ? false : true ;
	}
	
	void  Update () {
		if( m_camera ){
		}
		
		// Alpha変化
		if( m_currAlpha != m_wantAlpha ){
			// Progress depends on time: at speed 2 and 60 fps the timer grows by about 0.033 per
			// frame and is clamped to [0, 1].
			m_lerpTimer += Time.deltaTime * m_fadeSpeed ;
			m_lerpTimer = Mathf.Clamp( m_lerpTimer, 0, 1.0f ) ;
			
			m_currAlpha = Mathf.Lerp( m_prevAlpha, m_wantAlpha, m_lerpTimer ) ;
			
			const float	threshold = 1.0f / 255.0f ;
			// When fading down, alpha below 1/255 snaps to exactly 0, so the loop stops and
			// UpdateMesh turns the renderer off.
			if( m_wantAlpha < m_prevAlpha && m_currAlpha < threshold ){
				m_currAlpha = 0.0f ;
			}
			
			UpdateMesh() ;
		}
	}
	
	bool m_needRefresh ;
	Camera m_camera ;
	
	/// <summary>
	/// Retries a mesh update that was deferred, just before the object is drawn.
	/// </summary>
	void  OnWillRenderObject () {
		if( m_needRefresh ){
			UpdateMesh() ;
		}
	}
	
	/// <summary>
	/// Returns true only when the mesh was rebuilt with a visible color. Before Start creates the
	/// mesh it only flags a refresh. At alpha 0 it turns the renderer off and leaves the flag set.
	/// </summary>
	bool UpdateMesh () {
		if( !m_mesh ){
			m_needRefresh = true ;
			return false ;
		}
	
		// 透明だったらレンダリングしない
		bool flag = ( m_currAlpha == 0.0f ) ? false : true ;
		m_renderer.enabled = flag ;
	
		if( flag ){
			Color col = new Color( m_colorRGB.r, m_colorRGB.g, m_colorRGB.b, m_currAlpha ) ;
			// 反映
			colors[ 0 ] = col ;
			colors[ 1 ] = col ;
			colors[ 2 ] = col ;
			colors[ 3 ] = col ;
			
			// Vertices are assigned before the triangles that index them.
			m_mesh.Clear() ;
			
			// 頂点データ更新
			m_mesh.vertices = verts ;
			m_mesh.triangles = indices ;
			m_mesh.colors = colors ;
	
			m_needRefresh = false ;
			
			return true ;
		}
		
		m_needRefresh = true ;
		return false ;
	}
}
