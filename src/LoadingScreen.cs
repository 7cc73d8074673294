using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// The loading screen each scene instantiates at start. It stays hidden until AsyncLevelLoad
/// shows it and loads the next scene behind it; the new scene replaces it with its own.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	//-------------------------------------------

	// Components

	public GameObject m_Panel;			// the visible screen, shown while loading
	public Image m_ProgressBar;			// optional, filled with the load progress

	//-------------------------------------------

	// Variables

	protected static LoadingScreen m_Instance = null;
	protected bool m_bLoading;

	//-------------------------------------------

	void Awake()
	{
		m_Instance = this;

		if (m_Panel)
		{
			m_Panel.SetActive(false);
		}
	}

	//-------------------------------------------

	void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	//-------------------------------------------

	/// <summary>
	/// Shows the loading screen and loads the scene through SceneManager.LoadSceneAsync. Without a
	/// loading screen in the scene the load still starts. Repeated calls during a load are
	/// ignored.
	/// </summary>
	public static void AsyncLevelLoad(string sceneName)
	{
		if (m_Instance)
		{
			if (!m_Instance.m_bLoading)
			{
				m_Instance.m_bLoading = true;
				m_Instance.StartCoroutine(m_Instance.LoadSceneRoutine(sceneName));
			}
		}
		else
		{
			SceneManager.LoadSceneAsync(sceneName);
		}
	}

	//-------------------------------------------

	private IEnumerator LoadSceneRoutine(string sceneName)
	{
		if (m_Panel)
		{
			m_Panel.SetActive(true);
		}
		SetProgress(0f);

		// Let the screen show for a frame before the load starts.
		yield return null;

		AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
		while (op != null && !op.isDone)
		{
			SetProgress(op.progress);
			yield return null;
		}
	}

	//-------------------------------------------

	private void SetProgress(float progress)
	{
		if (m_ProgressBar)
		{
			m_ProgressBar.fillAmount = progress;
		}
	}
}
