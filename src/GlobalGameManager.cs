/*
 * Keeps the first instance alive across scene loads and destroys the object of any later
 * duplicate.
 */
using UnityEngine;

public class GlobalGameManager : MonoBehaviour
{
	private static GlobalGameManager m_Instance = null;

	////
	//// General Unity callbacks
	////
    void Awake()
	{
		if (m_Instance != null)
		{
			Destroy(gameObject);
			return;
		}

		m_Instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
