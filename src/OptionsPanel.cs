/*
 * A settings panel whose sliders and toggle write straight to the audio mixer, graphics settings
 * and persistent data as they change. Each time it opens, it reloads the controls from the stored
 * values, and closing it saves the data.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsPanel : MonoBehaviour
{
	public UnityEngine.UI.Slider m_MusicVolSlider;
	public UnityEngine.UI.Slider m_SFXVolSlider;
	public UnityEngine.UI.Slider m_VoiceVolSlider;
	public UnityEngine.UI.Slider m_GFXSlider;
	public UnityEngine.UI.Toggle m_BatterySaverToggle;
	public UnityEngine.UI.Slider m_TooltipsSlider;

	void OnEnable()
	{
		if(m_TooltipsSlider)
		{
			// The tooltip delay slider is hidden on every open, although UpdateControlsToData
			// still fills it in.
			m_TooltipsSlider.gameObject.SetActive(false);
		}
		
		UpdateControlsToData();
	}
	
	public void CloseButtonPressed()
	{
		gameObject.SetActive(false);
		// Saving happens here on close rather than in each change handler.
		PersistentDataManager.Save();
	}
	
	public void MusicVolChanged()
	{
		GlobalAudioMixerManager.SetGlobalMusicVolume(m_MusicVolSlider.value);
	}
	public void SFXVolChanged()
	{
		GlobalAudioMixerManager.SetGlobalSFXVolume(m_SFXVolSlider.value);
	}
	public void VoiceVolChanged()
	{
		GlobalAudioMixerManager.SetGlobalVoiceVolume(m_VoiceVolSlider.value);
	}
	
	public void GFXQualityChanged()
	{
		// The slider value is truncated to a whole quality level, so 2.7 becomes 2.
		PlatformManager.GfxSettingsSetQualityLevel((int)m_GFXSlider.value);
	}
	public void BatterySaverToggleChanged()
	{
		PlatformManager.GfxSettingsSetBatterySaver(m_BatterySaverToggle.isOn);
	}
	public void TooltipsSliderChanged()
	{
		PersistentDataManager.GetData().TooltipDelaySet(m_TooltipsSlider.value);
	}
	
	private void UpdateControlsToData()
	{
		// The maximum is set before the value because a Slider clamps its value to its current
		// range, which would otherwise cut off a higher level.
		m_GFXSlider.maxValue = PlatformManager.GfxSettingsGetQualityLevelMax();
		m_GFXSlider.value = PlatformManager.GfxSettingsGetQualityLevel();
		
		PersistentData data = PersistentDataManager.GetData();
		
		m_MusicVolSlider.value = data.VolumeMusicGet();
		m_VoiceVolSlider.value = data.VolumeVoiceGet();
		m_SFXVolSlider.value = data.VolumeSFXGet();
		
		if(m_BatterySaverToggle)
		{
			m_BatterySaverToggle.isOn = data.BatterySaverGet();
		}

		if(m_TooltipsSlider)
		{
			m_TooltipsSlider.maxValue = GlobalDefines.DISPLAY_TOOLTIP_DELAY_MAX;
			m_TooltipsSlider.value = data.TooltipDelayGet();
		}
		
		
	}
}
