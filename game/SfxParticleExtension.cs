/*
 * Steers the particles of this object's own ParticleSystem every frame, in edit mode as well. Each
 * update copies the live particles into a reused buffer, slows them down, pulls them toward a
 * fixed world point and writes them back. Particles that reach the point are killed and replaced
 * by a burst from m_subParticleSystem. Spawn and decay sounds each have their own timer, so each
 * plays at most once per m_soundTimeout seconds.
 */
using System;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class SfxParticleExtension : MonoBehaviour
{
	/// <summary>
	/// Both thresholds compare against the particle's remaining lifetime, so an effect starts once
	/// that many seconds or fewer remain.
	/// </summary>
	public float m_lifetimeToStartDeaccel;
	public float m_lifetimeToStartTraction;
	public float m_deaccel;
	public float m_tractionSpeed = 1000f;

	/// <summary>
	/// World x and y of the pull target; z is fixed at -204 when used.
	/// </summary>
	public Vector2 m_tractionPos = new Vector2(0, 0);
	public ParticleSystem m_subParticleSystem;
	public int m_subParticleEmitCount = 1;
	public AudioClip m_spawnSound;
	public AudioClip m_decaySound;

	public float m_soundTimeout = 0.05f;
	ParticleSystem.Particle[] m_particles;
	float m_localTime;
	float m_spawnSoundTimer;
	float m_decaySoundTimer;

	UIPanel GetOwnerPanel(Transform transform)
	{
		for (var current = transform.parent; current != null; current = current.parent)
		{
			var owner = current.GetComponent<UIPanel>();
			if (owner)
				return owner;
		}
		return null;
	}

	void Start()
	{
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void OnDestroy()
	{
	}

	void Update()
	{
		OnUpdate(Time.deltaTime);
	}

	void LateUpdate()
	{
	}

	void OnUpdate(float deltaTime)
	{
		m_localTime += deltaTime;
		m_spawnSoundTimer -= deltaTime;
		m_decaySoundTimer -= deltaTime;

		if (!particleSystem)
			return;

		var tractionTarget = new Vector3(m_tractionPos.x, m_tractionPos.y, -204);
		// Particle positions are compared in this transform's local space, so the world target is
		// converted first.
		var localTractPos = transform.InverseTransformPoint(tractionTarget);

		var pcnt = particleSystem.particleCount;
		var leng = m_particles == null ? 0 : m_particles.Length;
		// The buffer only grows; GetParticles then returns how many entries are valid.
		if (pcnt > leng)
			m_particles = new ParticleSystem.Particle[pcnt];

		pcnt = particleSystem.GetParticles(m_particles);
		var adjDeaccel = m_deaccel * deltaTime;

		for (int i = 0; i < pcnt; ++i)
		{
			var particle = m_particles[i];

			// Remaining lifetime equal to the start lifetime marks a particle emitted this frame.
			if (particle.lifetime == particle.startLifetime && m_spawnSound && m_spawnSoundTimer <= 0)
			{
				m_spawnSoundTimer = m_soundTimeout;
				ClientViewConst._soundMgrCtrl.OneShotPlay(m_spawnSound);
			}

			if (particle.lifetime < m_lifetimeToStartDeaccel)
			{
				var velocity = particle.velocity;

				float valX = 0, valY = 0, valZ = 0;
				// Each axis moves toward zero by m_deaccel*deltaTime without crossing it. Example:
				// with a step of 5, vx 3 becomes 0 and vx -10 becomes -5.
				if (velocity.x != 0)
					valX = velocity.x > 0 ? Mathf.Max(velocity.x - adjDeaccel, 0) : Mathf.Min(velocity.x + adjDeaccel, 0);
				if (velocity.y != 0)
					valY = velocity.y > 0 ? Mathf.Max(velocity.y - adjDeaccel, 0) : Mathf.Min(velocity.y + adjDeaccel, 0);
				if (velocity.z != 0)
					valZ = velocity.z > 0 ? Mathf.Max(velocity.z - adjDeaccel, 0) : Mathf.Min(velocity.z + adjDeaccel, 0);

				particle.velocity = new Vector3(valX, valY, valZ);
			}

			var decayed = false;
			if (particle.lifetime < m_lifetimeToStartTraction)
			{
				var dir = localTractPos - particle.position;
				var dist = dir.magnitude;
				dir.Normalize();

				// Within 40 units, the step shrinks linearly with distance, so at 20 units it is
				// half of m_tractionSpeed*deltaTime; closer than 5 units counts as arrived.
				if (dist < 40.0f)
				{
					dir *= deltaTime * m_tractionSpeed * dist / 40.0f;
				}
				else
				{
					dir *= deltaTime * m_tractionSpeed;
				}

				if (dist < 5.0f)
					decayed = true;

				particle.position = particle.position + dir;
			}

			// Setting lifetime to zero kills the particle. The lifetime check keeps one particle
			// from triggering more than one burst, and the sub system is moved to the target
			// before emitting.
			if (m_subParticleSystem && decayed && particle.lifetime != 0)
			{
				particle.lifetime = 0;
				m_subParticleSystem.transform.position = tractionTarget;
				m_subParticleSystem.Emit(m_subParticleEmitCount);

				if (m_decaySound && m_decaySoundTimer <= 0)
				{
					m_decaySoundTimer = m_soundTimeout;
					if (ClientViewConst._soundMgrCtrl)
						ClientViewConst._soundMgrCtrl.OneShotPlay(m_decaySound);
				}
			}

			m_particles[i] = particle;
		}

		particleSystem.SetParticles(m_particles, pcnt);
	}
}
