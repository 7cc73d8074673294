/*
 * A debug menu that switches parts of the scene on and off. Each toggle for found objects takes
 * two calls. The first searches the scene, disables what it finds and keeps that array in a field.
 * The second re-enables that same array and sets the field back to null, so a null field means
 * nothing is hidden. Objects that appear between the two calls are not touched, and the background
 * and panel toggles just flip a referenced GameObject.
 */
using UnityEngine;
using Vectrosity;
using System.Collections.Generic;

public class DebugCanvas : MonoBehaviour
{
	public GameObject	m_DebugDrawPanel;
	public GameObject	m_bg;
	public GameObject	m_buildpanel;
	public UnityEngine.UI.Text	m_qualityText;
	public GameObject	m_bgAsteroids;
	public GameObject	m_bgSpace;
	
	/// <summary>
	/// Null while meshes are shown. Otherwise it holds the renderers disabled by the last call,
	/// kept so the next call restores exactly those.
	/// </summary>
	protected MeshRenderer[] m_meshes;
	protected Renderer[] m_structures;
	protected Renderer[] m_enemies;
	protected Renderer[] m_asteroids;
	protected VectorObject3D[] m_vectrosity;

	/// <summary>
	/// Non-null only while ToggleUI has the game UI canvas hidden.
	/// </summary>
	protected Canvas	m_gameCanvas;
	
	private void Awake()
	{
		
	}
	
	private void Start ()
	{
		m_DebugDrawPanel.SetActive(false);
	}
	
	private void Update()
	{
		if(m_qualityText)
		{
			// Refreshed every frame, so the label follows quality changes made elsewhere, such as
			// from the options panel.
			m_qualityText.text = "Quality Level: " + PlatformManager.GfxSettingsGetQualityLevel();
		}
	}
	
	public void ToggleBuildPanelBtnPressed()
	{
		if(m_buildpanel) m_buildpanel.SetActive(!m_buildpanel.activeInHierarchy);
	}
	
	public void ToggleDrawMenuBtnPressed()
	{
		m_DebugDrawPanel.SetActive(!m_DebugDrawPanel.activeSelf);
	}
	
	public void DrawMenuToggleUI()
	{
		ToggleUI();
		// Hides the game canvas now, then calls ToggleUI again after 5 seconds, which re-enables
		// it and clears the cached reference.
		Invoke("ToggleUI",5);	
	}
	
	public void DrawMenuToggleBackground()
	{
		if(m_bg) m_bg.SetActive(!m_bg.activeInHierarchy);
	}

	public void DrawMenuToggleBGAsteroids()
	{
		if(m_bgAsteroids) m_bgAsteroids.SetActive(!m_bgAsteroids.activeInHierarchy);
	}

	public void DrawMenuToggleBGSpace()
	{
		if(m_bgSpace) m_bgSpace.SetActive(!m_bgSpace.activeInHierarchy);
	}
	
	public void DrawMenuToggleMeshes()
	{
		if(m_meshes == null)
		{
			// FindObjectsOfType returns only active objects, so renderers on inactive objects are
			// neither hidden nor later restored.
			m_meshes = FindObjectsOfType<MeshRenderer>();
			
			foreach(MeshRenderer mesh in m_meshes)
			{
				if(mesh != null)
					mesh.enabled = false; 
			}
		}
		else
		{
			foreach(MeshRenderer mesh in m_meshes)
			{
				// The null check skips renderers destroyed since they were gathered, which Unity
				// compares equal to null.
				if(mesh != null)
					mesh.enabled = true; 
			}
			
			m_meshes = null;
		}
	}
	public void DrawMenuToggleStructures()
	{
		if(m_structures == null)
		{
			List<Renderer> renderList = new List<Renderer>();
			
			StructureController[] structures = FindObjectsOfType<StructureController>();
			
			foreach(StructureController s in structures)
			{
				if(s != null)
				{
					// Collects every Renderer under each structure, so child parts are hidden
					// along with the root.
					Renderer[] rendes = s.GetComponentsInChildren<Renderer>();
					renderList.AddRange(rendes);
				}
			}
			
			m_structures = renderList.ToArray();
			
			foreach(Renderer r in m_structures)
			{
				if(r != null)
					r.enabled = false;
			}
		}
		else
		{
			foreach(Renderer r in m_structures)
			{
				if(r != null)
					r.enabled = true;
			}
			
			m_structures = null;
		}
	}
	public void DrawMenuToggleEnemies()
	{
		if(m_enemies == null)
		{
			List<Renderer> renderList = new List<Renderer>();
			
			EnemyController[] enemies = FindObjectsOfType<EnemyController>();
			
			foreach(EnemyController s in enemies)
			{
				if(s != null)
				{
					Renderer[] rendes = s.GetComponentsInChildren<Renderer>();
					renderList.AddRange(rendes);
				}
			}
			
			m_enemies = renderList.ToArray();
			
			foreach(Renderer r in m_enemies)
			{
				if(r != null)
					r.enabled = false;
			}
		}
		else
		{
			foreach(Renderer r in m_enemies)
			{
				if(r != null)
					r.enabled = true;
			}
			
			m_enemies = null;
		}
	}
	public void DrawMenuToggleVectrosity()
	{
		if(m_vectrosity == null)
		{
			m_vectrosity = FindObjectsOfType<VectorObject3D>();
			
			foreach(VectorObject3D mesh in m_vectrosity)
			{
				if(mesh != null)
				{
					// Needs a MeshRenderer on the same object as each VectorObject3D; both it and
					// the line component are switched off.
					mesh.GetComponent<MeshRenderer>().enabled = false; 
					mesh.enabled = false;
				}
			}
		}
		else
		{
			foreach(VectorObject3D mesh in m_vectrosity)
			{
				if(mesh != null)
				{
					mesh.GetComponent<MeshRenderer>().enabled = true; 
					mesh.enabled = true;
				}
			}
			
			m_vectrosity = null;
		}
	}
	public void DrawMenuToggleAsteroids()
	{
		if(m_asteroids == null)
		{
			List<Renderer> renderList = new List<Renderer>();
			
			// Asteroids are found through their CrystalStore components, and every renderer
			// beneath each one is hidden.
			CrystalStore[] crystalStores = FindObjectsOfType<CrystalStore>();
			
			foreach(CrystalStore cs in crystalStores)
			{
				if(cs != null)
				{
					Renderer[] rendes = cs.GetComponentsInChildren<Renderer>();
					renderList.AddRange(rendes);
				}
			}
			
			m_asteroids = renderList.ToArray();
			
			foreach(Renderer r in m_asteroids)
			{
				if(r != null)
					r.enabled = false;
			}
		}
		else
		{
			foreach(Renderer r in m_asteroids)
			{
				if(r != null)
					r.enabled = true;
			}
			
			m_asteroids = null;
		}
	}
	
	/// <summary>
	/// Alternates on each call: the first finds the object named GameUICanvas and disables its
	/// Canvas, and the next re-enables that cached Canvas.
	/// </summary>
	protected void ToggleUI()
	{
		if(m_gameCanvas != null)
		{
			m_gameCanvas.enabled = true;
			m_gameCanvas = null;
		}
		else
		{
			GameObject go = GameObject.Find("GameUICanvas");
			m_gameCanvas = go.GetComponent<Canvas>();
			m_gameCanvas.enabled = false;
		}
	}
	
}
