/*
 * Expanding EMP sphere that grows linearly from zero to full range over its lifetime. As it grows
 * it wobbles, spins, and fades its distortion and color. Each frame it stuns enemies inside the
 * current radius, and in FixedUpdate it pushes them. After the lifetime it hides the mesh, stops
 * particle emission and destroys itself once no particles remain.
 */
using System;
using UnityEngine;

public class WeaponEMPController : MonoBehaviour
{
	private void Awake()
	{
		this.m_MeshRenderer = base.GetComponentInChildren<MeshRenderer>();
		this.distortionID = Shader.PropertyToID("_BumpAmt");
		this.colourID = Shader.PropertyToID("_MainColour");
		this.m_LayerMask = LayerMask.GetMask(new string[]
		{
			"Enemy",
			"SmallEnemy"
		});
		this.m_EMPCamera = Camera.main.GetComponent<GameCameraController>().m_EMPCamera;
		if (this.m_ParticleSystem)
		{
			// The emission module is a struct that refers to its particle system, so setting
			// enabled on this stored copy still takes effect.
			this.m_Emission = this.m_ParticleSystem.emission;
		}
	}

	private void Update()
	{
		this.m_LifeTime += Time.deltaTime;
		if (this.m_LifeTime >= GlobalDefines.STRUCTURE_SPACE_STATION_EMP_LIFETIME)
		{
			this.m_MeshRenderer.enabled = false;
			if (this.m_ParticleSystem)
			{
				this.m_Emission.enabled = false;
				// This check repeats every frame until the last emitted particle has died.
				if (this.m_ParticleSystem.particleCount == 0)
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
			else
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
			return;
		}
		// At half the lifetime, the radius is half the range.
		float radius = GlobalDefines.STRUCTURE_SPACE_STATION_EMP_RANGE * (this.m_LifeTime / GlobalDefines.STRUCTURE_SPACE_STATION_EMP_LIFETIME);
		float diameter = radius * 2f;
		// The wobble stretches x and squashes y in opposite directions by up to 2.5 percent.
		float wobble = Mathf.Sin(this.m_LifeTime * SCALE_MOD_SPEED) * SCALE_MOD_MAGNITUDE;
		base.transform.localScale = new Vector3(diameter * (1f + wobble), diameter * (1f - wobble), diameter);
		base.transform.Rotate(0f, 0f, Time.deltaTime * ROTATE_SPEED);
		// Distortion falls from 100 at spawn to 0 at the end of the lifetime.
		this.m_MeshRenderer.material.SetFloat(this.distortionID, (1f - this.m_LifeTime / GlobalDefines.STRUCTURE_SPACE_STATION_EMP_LIFETIME) * 100f);
		this.m_MeshRenderer.material.SetColor(this.colourID, new Color(1f, 1f, 1f, 1f - this.m_LifeTime / GlobalDefines.STRUCTURE_SPACE_STATION_EMP_LIFETIME));
		// The stun is reapplied every frame to everything on the enemy layers inside the current
		// radius.
		Utils.ApplyEMPToTargetsInArea(base.transform.position, radius, GlobalDefines.STRUCTURE_SPACE_STATION_EMP_STUN_TIME, this.m_LayerMask);
	}

	private void OnDestroy()
	{
		// The renderer's own material copy, made by the first Update.
		if (this.m_MeshRenderer)
		{
			UnityEngine.Object.Destroy(this.m_MeshRenderer.material);
		}
	}

	private void FixedUpdate()
	{
		if (this.m_LifeTime < GlobalDefines.STRUCTURE_SPACE_STATION_EMP_LIFETIME)
		{
			Utils.ApplyEMPPhysicsForceToTargetsInArea(base.transform.position, GlobalDefines.STRUCTURE_SPACE_STATION_EMP_RANGE * (this.m_LifeTime / GlobalDefines.STRUCTURE_SPACE_STATION_EMP_LIFETIME), GlobalDefines.PHYSICS_EMP_FORCE, this.m_LayerMask);
		}
	}

	public ParticleSystem m_ParticleSystem;

	protected float m_LifeTime;

	protected Camera m_EMPCamera;

	protected MeshRenderer m_MeshRenderer;

	protected int m_LayerMask;

	protected const float SCALE_MOD_SPEED = 6f;

	protected const float SCALE_MOD_MAGNITUDE = 0.025f;

	protected const float ROTATE_SPEED = 12f;

	protected int distortionID;

	protected int colourID;

	private ParticleSystem.EmissionModule m_Emission;
}
