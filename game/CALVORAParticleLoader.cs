/*
 * Spawns a copy of a particle system prefab at an effect's position and applies depth and offsets.
 * Execute drives the whole path: it resolves an optional target object from the owning container's
 * slot, instantiates the prefab, and adds an SfxParticleNode carrying the timeout and, when
 * following, the target. It then parents the copy under the shared effect root, places it at the
 * center of the target or of this object, and overwrites its world z with a depth picked from the
 * display layer plus the z offset.
 */
using UnityEngine;

public class CALVORAParticleLoader : MonoBehaviour
{
	public SfxLayerType m_layer = SfxLayerType.Particle1;
	public ParticleSystem m_particleSystem;
	public SfxAttachType m_attachType;
	// エミッターをアタッチするターゲットの場合は、
	// SfxContainer#SfxGameObjectSlotDefinitionのインデックスを指定する
	public int m_targetGameObjectSlotIndex = -1;
	/// <summary>
	/// Copied onto the SfxParticleNode added to each spawned instance.
	/// </summary>
	public float m_timeout;
	/// <summary>
	/// The x and y offsets are added to the world position after placement; the z offset is added
	/// to the layer depth instead.
	/// </summary>
	public float m_xOffset;
	public float m_yOffset;
	public float m_zOffset;


	// システム用
	private GameObject m_targetGameObject;
	private ParticleSystem m_particleSystemInstance;

	public void Execute()
	{
		// パーティクルシステム情報チェック
		if( ! m_particleSystem ) { return; }

		// ターゲットチェック
		m_targetGameObject = null;
		// Any attach type other than None needs a resolved target; without one, nothing is
		// spawned.
		if( m_attachType != SfxAttachType.None )
		{
			m_targetGameObject = FindTargetGameObject();
			if( ! m_targetGameObject ) { return; }
		}

		// パーティクルシステムを生成
		m_particleSystemInstance = Instantiate( (Object)m_particleSystem ) as ParticleSystem;
		if( ! m_particleSystemInstance )
		{
			Debug.Log( "CALVORAParticleLoader - failed to create" );
			return;
		}

		// The node is added to the spawned copy, not to the prefab, so each Execute call gets its
		// own timeout and target.
		SfxParticleNode sfxParticleNode = m_particleSystemInstance.gameObject.AddComponent<SfxParticleNode>();
		sfxParticleNode.m_timeout = m_timeout;

		// ターゲットにアタッチする場合は情報を設定する
		if( m_attachType == SfxAttachType.FollowTargetGameObject )
		{
			sfxParticleNode.SetTarget( m_targetGameObject, m_attachType );
		}

		// 作成したパーティクルをルート下に展開する（ルートのＸ軸-30度問題対策）
		GameObject root = SfxManager.instance.GetSfxRootObject();
		if( root )
		{
			// Position is assigned in world space after parenting, so the root's own transform
			// does not shift where the particles appear.
			m_particleSystemInstance.transform.parent = root.transform;
		}
		else
		{
			Debug.Log( "no root" );
		}

		// センター位置に出現させる
		if( m_attachType == SfxAttachType.None )
		{
			m_particleSystemInstance.transform.position = SfxUtil.GetGameObjectCenter( gameObject );
			m_particleSystemInstance.transform.localRotation *= gameObject.transform.localRotation;
		}
		else
		{
			GameObject baseObject = m_targetGameObject ? m_targetGameObject : gameObject;
			
			m_particleSystemInstance.transform.position = SfxUtil.GetGameObjectCenter( baseObject );
			m_particleSystemInstance.transform.localRotation *= baseObject.transform.localRotation;
		}

		// 表示レイヤー設定
		float z = -204f;
		// Layers not listed keep the -204 default. For example, Particle1 with a z offset of 3
		// ends at z = -201.
		switch( m_layer )
		{
		case SfxLayerType.Sprite0:
			z = -100f;
			break;
		case SfxLayerType.Particle0:
			z = -201f;
			break;
		case SfxLayerType.ScreenFader0:
			z = -102f;
			break;
		case SfxLayerType.Sprite1:
			z = -103f;
			break;
		case SfxLayerType.Particle1:
			z = -204f;
			break;
		case SfxLayerType.ScreenFader1:
			z = -105f;
			break;
		case SfxLayerType.Sprite2:
			z = -108f;
			break;
		case SfxLayerType.Particle2:
			z = -209f;
			break;
		case SfxLayerType.ScreenFader2:
			z = -110f;
			break;
		}
		z += m_zOffset;

		// オフセット設定
		Vector3 p = m_particleSystemInstance.transform.position;
		// The world z is replaced outright, so whatever z the center lookup produced is discarded.
		m_particleSystemInstance.transform.position = new Vector3( p.x + m_xOffset, p.y + m_yOffset, z );
	}

	private void Update()
	{
		// 特に何もしない
	}

	private GameObject FindTargetGameObject()
	{
		// 配置コンテナの取得
		SfxContainer ownerContainer = SfxUtil.GetOwnerContainer( transform );

		// とりあえずスロットPOINTに入っているオブジェクトを返す
		if( m_targetGameObjectSlotIndex != -1 && ownerContainer )
		{
			// Returns whatever object sits in the given slot of the owner container; a slot index
			// of -1 or a missing container yields null, and Execute then stops when an attach type
			// is set.
			return ownerContainer.GetGameObjectSlot( m_targetGameObjectSlotIndex ).gameObj;
		}

		return null;
	}
}
