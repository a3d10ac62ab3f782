/*
 * Swaps the material of the UIWidget on the same object between its original material and new
 * materials built from a list of alternative shaders. Index 0 means the original; index n uses
 * shader n-1 with the widget's current main texture. Setting either property reapplies the choice.
 * In play mode, Update turns the float m_shaderIndexAnim into the integer index each frame, keeps
 * the record of the original material in step with texture changes and marks the widget dirty
 * after a switch.
 */
using UnityEngine;

//have to be attached to a gameobject with a UIWidget component
[ExecuteInEditMode]
public class SfxShaderChange : MonoBehaviour
{
	public Shader[] altShaders {
		get {
			return m_altShaders ;
		}
		set {
			m_altShaders = value ;
			
			_TryChangeShader() ;
		}
	}
    [SerializeField]
    Shader[] m_altShaders ;
	
   	public int altShaderIndex { 
	   get {
			return m_altShaderIndex ;
		}
		
		set {
			if( m_altShaderIndex == value ){
				return ;
			}
			
			m_altShaderIndex = value ;
			
			m_shaderIndexAnim = m_altShaderIndex ;
			
			_TryChangeShader() ;
		}
	}
    [SerializeField]
	int m_altShaderIndex ;
	
	/// <summary>
	/// Truncated to int and capped each play-mode frame; a value that differs from the integer
	/// index triggers a switch.
	/// </summary>
	public float m_shaderIndexAnim ;
	
    Material m_origMaterial ;
    Material m_newMaterial ;

    /// <summary>
    /// Records the widget's material as the original on first use, then applies the index; it does
    /// nothing without a UIWidget.
    /// </summary>
    private void _TryChangeShader() {
		if( !m_origMaterial ){
			_SaveOrigMaterial() ;
		}
		
		// start from 1
        UIWidget w = gameObject.GetComponent<UIWidget>();
		if( !w ){
			return ;
		}
		
		Debug.Log( "TryChangeShader:" + m_altShaderIndex ) ;
		
		if( m_altShaderIndex == 0 ){
			if( m_origMaterial ){
				w.material = m_origMaterial ;
			}
			m_newMaterial = null ;
		}else{
			int index = m_altShaderIndex - 1 ;
			Debug.Log( "1" ) ;
			// Index 1 picks m_altShaders[0]; an index above the list length restores the original
			// material.
			if( index < m_altShaders.Length ){
				Debug.Log( "2" ) ;
				Shader newShader = m_altShaders[ index ] ;
				Debug.Log( newShader.name ) ;
				Texture mainTexture = w.material ? w.material.mainTexture : null ;
				
				// Creates a fresh material on every switch and copies only the main texture from
				// the widget's current material.
				m_newMaterial = new Material( newShader ) ;
				m_newMaterial.mainTexture = mainTexture ;
			
				w.material = m_newMaterial ;
				
				Debug.Log( "new material:" + w.material.name ) ;
			}else{
				w.material = m_origMaterial ;
				m_newMaterial = null ;
				
				Debug.Log( "new material:" + w.material.name ) ;
			}
		}
		
		return ;
    }
    
	private void _SaveOrigMaterial() {
        UIWidget w = gameObject.GetComponent<UIWidget>() ;
		if( w == null ){
			m_origMaterial = null ;
			return ;		
		}
		m_origMaterial = w.material ;
	}
	
    void  Awake () {
		m_shaderIndexAnim = m_altShaderIndex ;
    }

	void  Start () {
		Debug.Log( "start:" + m_altShaderIndex ) ;
		_TryChangeShader() ;
	}
	
	void  Update () {
	    if( Application.isPlaying ) { 
	        OnUpdate();
	    }    
	}
	
	/// <summary>
	/// While an alternative material is active, a widget material with a different texture becomes
	/// the new original. A different material object with the same texture is replaced by the
	/// alternative again.
	/// </summary>
	void  OnUpdate () {
        UIWidget w = gameObject.GetComponent<UIWidget>() ;
		if( w != null && m_newMaterial != null ){
			if( w.material != null ){
				if( w.material.mainTexture != m_newMaterial.mainTexture ){
					m_origMaterial = w.material ;
				}
				if( w.material.mainTexture == m_newMaterial.mainTexture && w.material != m_newMaterial ){
					Debug.Log( "force set new material" ) ;
					w.material = m_newMaterial ;
				}
			}else{
				m_origMaterial = null ;
			}
		}
		
		// animation judge
		if( !_IsFloatShaderIndexChanged() ){
			return ;
		}
		
		if( w != null ){
			SetWidgetDirtyFlag( w ) ;
		}
	}
	
	private bool _IsFloatShaderIndexChanged() {
		// The cap is the shader count plus one. For example, with 2 shaders an anim value of 3.7
		// truncates to 3, which is past the list, so the original material returns.
		int max = 1 + ( m_altShaders == null ? 0 : m_altShaders.Length ) ;
		int t = Mathf.Min( (int)m_shaderIndexAnim, max ) ;
		
		if( m_altShaderIndex != t ){
			Debug.Log( "_IsFloatShaderIndexChanged" ) ;
			// Goes through the property setter, which also resets m_shaderIndexAnim to the whole
			// number and reapplies the shader.
			altShaderIndex = t ;
			return true ;
		}
		
		return false ;
	}
	
	/// <summary>
	/// Sets the pivot to a different value and back, leaving it unchanged while passing through the
	/// pivot setter twice.
	/// </summary>
	void SetWidgetDirtyFlag(UIWidget w) {
		UIWidget.Pivot save = w.pivot ;
		w.pivot = save == UIWidget.Pivot.TopLeft ? UIWidget.Pivot.Right : UIWidget.Pivot.TopLeft ;
		w.pivot = save ;
	}
}
