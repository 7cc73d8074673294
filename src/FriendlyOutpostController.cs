using UnityEngine;

/// <summary>
/// A friendly outpost. The player can fire its EMP, which then needs
/// GlobalDefines.STRUCTURE_OUTPOST_EMP_COOLDOWN_TIME seconds to recharge. It starts charged.
/// </summary>
public class FriendlyOutpostController : MonoBehaviour
{
	protected float m_EMPCooldownTimer;		// seconds until the EMP is ready again

	////
	//// General Unity callbacks
	////
	void Update()
	{
		if (m_EMPCooldownTimer > 0.0f)
		{
			m_EMPCooldownTimer -= Time.deltaTime;
			if (m_EMPCooldownTimer < 0.0f)
			{
				m_EMPCooldownTimer = 0.0f;
			}
		}
	}

	////
	//// External functions
	////
	public void FireEMP()
	{
		if (GetEMPCooldownCoef() >= 1.0f)
		{
			FXManager.SpawnEMP(transform.position);

			m_EMPCooldownTimer = GlobalDefines.STRUCTURE_OUTPOST_EMP_COOLDOWN_TIME;
		}
	}

	/// <summary>
	/// 0 just after firing, rising to 1 when the EMP is ready.
	/// </summary>
	public float GetEMPCooldownCoef()
	{
		return 1.0f - (m_EMPCooldownTimer / GlobalDefines.STRUCTURE_OUTPOST_EMP_COOLDOWN_TIME);
	}

	/// <summary>
	/// Warps out with the plain warp FX.
	/// </summary>
	public void ActivateEndOfLevelWarp()
	{
		FXManager.SpawnWarpFX(transform.position);
		Destroy(gameObject);
	}
}
