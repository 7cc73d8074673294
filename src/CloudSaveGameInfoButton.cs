/*
 * One row in the cloud save list, linked to CloudSavePanel by its index. Setup puts its toggle in
 * the list's group, and OnToggle reports selection changes back to the panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class CloudSaveGameInfoButton : MonoBehaviour 
{
	public Text m_ModificationTimeText;
	public Text m_DeviceText;

	private CloudSavePanel m_OwnerPanel;
	private int m_Index;
	private Toggle m_Toggle;


	void Awake()
	{
		m_Toggle = GetComponent<Toggle> ();
	}

	/// <summary>
	/// Must be called after Awake has cached the toggle. Only the row with index 0 starts switched
	/// on, so the list opens with the first save selected.
	/// </summary>
	public void Setup(CloudSavePanel ownerPanel, int index, ToggleGroup toggleGroup)
	{
		m_OwnerPanel = ownerPanel;
		m_Index = index;
		if (m_Toggle) {
			m_Toggle.group = toggleGroup;
			if (index == 0) {
				m_Toggle.isOn = true;
			}
		}
	}

	public void SetModificationTimeText(string txt)
	{
		if (m_ModificationTimeText) {
			m_ModificationTimeText.text = txt;
		}
	}

	public void SetDeviceText(string txt)
	{
		if (m_DeviceText) {
			m_DeviceText.text = txt;
		}
	}

	public void SetSelected()
	{
		if (m_Toggle) {
			m_Toggle.isOn = true;
		}
	}

	/// <summary>
	/// Reports both on and off changes; the owner panel acts only on the on state.
	/// </summary>
	public void OnToggle()
	{
		if (m_OwnerPanel && m_Toggle) {
			m_OwnerPanel.InfoButtonSelected (m_Index, m_Toggle.isOn);
		}
	}
}
