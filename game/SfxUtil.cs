/*
 * Helpers shared by the effect layers. Fixed z depths separate the sprite, particle and fader
 * planes of layers 0 to 2, and a lookup maps a layer type to its depth. Hierarchy walks find the
 * owning SfxContainer and the slash-joined path below it. Widget math gives center points. Sound
 * playback goes through one AudioSource on the scene's audio listener, adding a listener or source
 * when none exists.
 */
using UnityEngine;

public class SfxUtil {
	public const float Z_SFX_SPRITE_LAYER0 = -100 ;
	public const float Z_SFX_PARTICLE_LAYER0 = -201 ;
	public const float Z_SFX_FADER_LAYER0 = -102 ;

	public const float Z_SFX_SPRITE_LAYER1 = -103 ;
	public const float Z_SFX_PARTICLE_LAYER1 = -204 ;
	public const float Z_SFX_FADER_LAYER1 = -105 ;
	
	public const float Z_SFX_SPRITE_LAYER2 = -108 ;
	public const float Z_SFX_PARTICLE_LAYER2 = -209 ;
	public const float Z_SFX_FADER_LAYER2 = -110 ;

	public static void Log( string s ) {
		if( s_enableLog ){
		}
	}
	
	static bool s_enableLog = true ;
	
	/// <summary>
	/// Layer types not listed, such as Null, get depth 0.
	/// </summary>
	public static float GetSfxLayerZPosition( SfxLayerType layer  )
	{
		switch( layer ){
			case SfxLayerType.Sprite0 :		return Z_SFX_SPRITE_LAYER0 ;
			case SfxLayerType.Particle0 :		return Z_SFX_PARTICLE_LAYER0 ;
			case SfxLayerType.ScreenFader0 :	return Z_SFX_FADER_LAYER0 ;
				
			case SfxLayerType.Sprite1 : 		return Z_SFX_SPRITE_LAYER1 ;
			case SfxLayerType.Particle1 :		return Z_SFX_PARTICLE_LAYER1 ;
			case SfxLayerType.ScreenFader1 :	return Z_SFX_FADER_LAYER1 ;
				
			case SfxLayerType.Sprite2 :			return Z_SFX_SPRITE_LAYER2 ;
			case SfxLayerType.Particle2 : 		return Z_SFX_PARTICLE_LAYER2 ;
			case SfxLayerType.ScreenFader2 :	return Z_SFX_FADER_LAYER2 ;
        }
		return 0.0f ; 
    }
	
	public static SfxContainer GetOwnerContainer( GameObject go ){
		return GetOwnerContainer( go.transform ) ;
	}
	/// <summary>
	/// Checks the object itself first, then each parent; returns null when no ancestor has a
	/// container.
	/// </summary>
	public static SfxContainer GetOwnerContainer( Transform transform )
	{
		for( Transform t = transform ; t != null ; t = t.parent ){
			SfxContainer r = t.GetComponent<SfxContainer>() ;
			if( r ) {
				return r ;
			}
		}
		return null ;
	}
	// たどっていくとContainerに到達するのでそれまでの相対パスを取得する
	public static string GetSfxGameObjectRelativePath( Transform transform )
	{
		// 自分がContainer
		if( transform.GetComponent<SfxContainer>() ){
			return string.Empty ;
		}
		
		// Prepends each name while climbing, so starting at B under container/A/B gives "A/B". If
		// no container is found, the path runs up to the root.
		string relativePath = string.Empty ;
		for( Transform t = transform ; t != null ; t = t.parent ){
			SfxContainer r = t.GetComponent<SfxContainer>() ;
			if( r ) {
				break ;
			}
			
			if( relativePath == string.Empty ){
				relativePath = t.name ;
			}else{
				relativePath = t.name + "/" + relativePath ;
			}
		}
		return relativePath ;
	}
	
	public static bool IsArrayNullOrEmpty<T>( T[] array )
	{
		if( array == null || array.Length == 0 ){
			return true ;
		}
		return false ;
	}
	
	/// <summary>
	/// Scaled local offset from the pivot to the center. For example, pivotOffset (0, 0),
	/// relativeSize (100, 50) and scale 1 give (50, -25).
	/// </summary>
	public static Vector3 GetWidgetCenterOffsetFromPivot( UIWidget w )
	{
		Vector2 offset = w.pivotOffset ;
		Vector2 size = w.relativeSize ;
		
		Vector3 pos = Vector3.zero ;
		pos.x = w.transform.localScale.x * size.x * ( offset.x + 0.5f ) ;
		pos.y = w.transform.localScale.y * size.y * ( offset.y - 0.5f ) ;
		return pos ;
	}
	
	/// <summary>
	/// Applies no relativeSize; the point (offset.x + 0.5, offset.y - 0.5) is taken through the
	/// transform into world space.
	/// </summary>
	public static Vector3 GetWidgetCenter( UIWidget w )
	{
		Vector2 offset = w.pivotOffset ;
		Vector3 pos = w.transform.TransformPoint( new Vector3( offset.x + 0.5f, offset.y - 0.5f ) ) ;
		return pos ;
	}
	
	/// <summary>
	/// Objects without a UIWidget fall back to their transform position.
	/// </summary>
	public static Vector3 GetGameObjectCenter( GameObject go )
	{
		UIWidget w = go.GetComponent<UIWidget>() ;
		return w ? GetWidgetCenter( w ) : go.transform.position ;
	}
	
	public static AudioSource PlaySound( AudioClip clip ) 
	{
		return PlaySound( clip, false, 1.0f, 1.0f ) ;
	}

	public static AudioSource PlaySound( AudioClip clip, bool isLoop ) 
	{
		return PlaySound( clip, isLoop, 1.0f, 1.0f ) ;
	}
	
	static AudioListener m_audioListener ;
	/// <summary>
	/// Returns null without playing when the clip is null, the volume is exactly 0, no listener or
	/// camera is found, or the source is disabled.
	/// </summary>
	public static AudioSource PlaySound( AudioClip clip, bool isLoop, float volume, float pitch  ) 
	{
		if( clip == null || volume == 0.0f ){
			return null ;
		}
		
		// The listener is cached in a static field. An existing listener is reused; otherwise one
		// is added to the main camera, or to any camera.
		if( m_audioListener == null ){
			m_audioListener = Object.FindObjectOfType( typeof( AudioListener ) ) as AudioListener ;
			if( m_audioListener == null ){
				Camera cam = Camera.main ;
				if( cam == null ){
					cam = Object.FindObjectOfType( typeof( Camera ) ) as Camera ;
				}
				if( cam != null ){
					m_audioListener = cam.gameObject.AddComponent<AudioListener>() ;
				}
			}
		}
		
		if( m_audioListener != null ){
			AudioSource asc ;
			// Every sound shares one AudioSource on the listener's object, so a looping call
			// replaces any clip already looping there.
			asc = m_audioListener.audio ;
			if( asc == null ){
				asc = m_audioListener.gameObject.AddComponent<AudioSource>() ;
			}
			if( asc.enabled == false ){
				return null ;
			}
			// Pitch is set on the shared source, so it also affects sounds still playing from it.
			asc.pitch = pitch ;
			if( isLoop ){
				asc.clip = clip ;
				asc.volume = volume ;
				asc.loop = true ;
				asc.Play() ;
			}else{
				// One-shots overlap on the same source without changing its clip or loop setting.
				asc.PlayOneShot( clip, volume ) ;
			}
			return asc ;
		}
		
		return null ;
	}
}
