/*
 * Puts a particle effect at the center of a target object taken from a container slot, and
 * destroys the object once the effect has finished. Start resolves the target, unless the attach
 * type is None, and moves there. Update keeps following the target, stops looping emission after
 * m_timeout, and destroys the object when no particles remain.
 */
using UnityEngine;

public class SfxParticleNode : MonoBehaviour
{
	public float m_timeout;
	public SfxAttachType m_attachType;
	public int m_targetGameObjectSlotIndex = -1;
	float m_localTime;
	GameObject m_followTarget;

	void Awake()
	{
	}

	void Start()
	{
		if (m_attachType != SfxAttachType.None)
			m_followTarget = FindTargetGameObject();

		if (m_attachType == SfxAttachType.TargetGameObject)
		{
			transform.position = SfxUtil.GetGameObjectCenter(m_followTarget);
		}
		else
		{
			transform.position = SfxUtil.GetGameObjectCenter(m_followTarget ? m_followTarget : gameObject);
		}
	}

	public void SetTarget(GameObject target, SfxAttachType attachType)
	{
		m_followTarget = target;
		m_attachType = attachType;
	}

	/// <summary>
	/// The target comes from the enclosing container's slot, and it is null when there is no
	/// container or the index is -1.
	/// </summary>
	GameObject FindTargetGameObject()
	{
		var owner = SfxUtil.GetOwnerContainer(transform);
		if (m_targetGameObjectSlotIndex != -1 && owner)
		{
			return owner.GetGameObjectSlot(m_targetGameObjectSlotIndex).gameObj;
		}
		return null;
	}

	void Update()
	{
		m_localTime += Time.deltaTime;
		var particleSystem = GetComponent<ParticleSystem>();

		if (particleSystem.loop)
		{
			// A timeout of zero lets a looping system run until removed; otherwise emission stops,
			// and the object goes once the last particle dies.
			if (m_timeout != 0 && m_localTime >= m_timeout)
			{
				particleSystem.emissionRate = 0;
				if (particleSystem.particleCount == 0)
				{
					Destroy(gameObject);
					return;
				}
			}
		}
		else
		{
			// A non-looping system is removed only after its duration has passed and every
			// particle has died.
			if (particleSystem.time >= particleSystem.duration
				&& particleSystem.particleCount == 0)
			{
				Destroy(gameObject);
				return;
			}
		}

		if (m_followTarget)
			particleSystem.transform.position = SfxUtil.GetGameObjectCenter(m_followTarget);
	}
}
