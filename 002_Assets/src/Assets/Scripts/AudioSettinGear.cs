/*
 * Menu that turns music and sound effects on or off together through a pair of buttons, only one
 * of which is visible. Start finds both buttons and the two AudioManager objects, then applies the
 * saved setting, and OnShow applies it again each time the menu opens. Each click passes the
 * opposite state to SetSwither, which stores it in TxtSetingFile, sets both volumes and shows the
 * button matching the stored music flag.
 */
using UnityEngine;

public class AudioSettinGear : BaseMenu
{
	private AudioManager m_clsMusicList;

	private AudioManager m_clsAudioEffectList;

	private Transform SwitherButtonON;
	
	private Transform SwitherButtonOFF;

	private void Start()
	{
		GameObject clsSwitherButtonON = transform.FindChild("Audio_Switch_Button_ON").gameObject;
		UIEventListener.Get(clsSwitherButtonON).onClick = OnSwitchONButtonDown;
		SwitherButtonON = clsSwitherButtonON.transform;

		GameObject clsSwitherButtonOFF = transform.FindChild("Audio_Switch_Button_OFF").gameObject;
		UIEventListener.Get(clsSwitherButtonOFF).onClick = OnSwitchOFFButtonDown;
		SwitherButtonOFF = clsSwitherButtonOFF.transform;

		m_clsMusicList = GameObject.Find("2DSound/BGList").GetComponent<AudioManager>();

		m_clsAudioEffectList = GameObject.Find("2DSound/AudioEffectList").GetComponent<AudioManager>();

		SetMusicVolume(TxtSetingFile.IsMusicON());
		SetSwither(TxtSetingFile.IsMusicON());
	}

	protected override void OnShow()
	{
		base.OnShow ();
		SetSwither(TxtSetingFile.IsMusicON());
	}

	private void OnSwitchONButtonDown(GameObject button)
	{
		SetSwither(false);
	}

	private void OnSwitchOFFButtonDown(GameObject button)
	{
		SetSwither(true);
	}

	private void SetSwither(bool bIsON)
	{
		SetMusicVolume(bIsON);
		SetAudioEffectVolume(bIsON);

		if(TxtSetingFile.IsMusicON() == true)
		{
			SwitherButtonON.gameObject.active = true;
			SwitherButtonOFF.gameObject.active = false;
		}
		else
		{
			SwitherButtonON.gameObject.active = false;
			SwitherButtonOFF.gameObject.active = true;
		}
	}

	/// <summary>
	/// The volume handed to the music AudioManager is read from TxtSetingFile only after the new
	/// flag has been stored there.
	/// </summary>
	public void SetMusicVolume(bool bIsON)
	{
		TxtSetingFile.MusicSwitcher(bIsON);
		m_clsMusicList.SetVolume(TxtSetingFile.GetMusicVolume());
	}

	public void SetAudioEffectVolume(bool bIsON)
	{
		TxtSetingFile.AudioEffectSwitcher(bIsON);
		m_clsAudioEffectList.SetVolume(TxtSetingFile.GetAudioEffectVolume());
	}
}
