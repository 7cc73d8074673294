/*
 * Shows up to three upgrade markers, found in Start under ui_upgrades, according to an upgrade
 * level.
 */
using UnityEngine;

public class UIUpgrade : MonoBehaviour
{
	protected GameObject[] m_UpgradeObjects = new GameObject[3];

	// Use this for initialization
	void Start ()
	{
		for(int i = 0;i<3;++i)
		{
            m_UpgradeObjects[i] = transform.Find("ui_upgrades/upgrade" + (i + 1)).gameObject;
        }

        SetToUpgradeLevel(0);
    }
	
	// Update is called once per frame
	void Update ()
	{

    }


    /// <summary>
    /// Marker i is shown when level &gt; i, so level 2 shows only upgrade1 and upgrade2. Before
    /// Start the entries are null and are skipped.
    /// </summary>
    public void SetToUpgradeLevel(int level)
    {
        for (int i = 0; i < 3; ++i)
        {
            if (m_UpgradeObjects[i])
            {
                m_UpgradeObjects[i].SetActive(level > i);
            }
        }
    }
}
