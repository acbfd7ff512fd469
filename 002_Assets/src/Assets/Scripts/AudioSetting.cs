/*
 * Same on/off audio menu as the two-button version, plus a state sprite that shows whether sound
 * is on. Start finds the buttons, the sprite and the music and effect AudioManager objects, then
 * applies the saved setting. Clicking the visible button passes the opposite state, and SetSwither
 * stores it, updates both volumes and then picks the sprite and button from the stored music flag.
 */
using UnityEngine;

public class AudioSetting : BaseMenu
{
	private AudioManager m_clsMusicList;

	private AudioManager m_clsAudioEffectList;

	private UISprite m_clsSwitherStateSprite;
	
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

		m_clsSwitherStateSprite = transform.FindChild("Audio_Switch_State").GetComponent<UISprite>();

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

	/// <summary>
	/// The ON button is visible while audio is on, so clicking it switches audio off; the OFF
	/// button does the reverse.
	/// </summary>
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

		// Sprite and buttons follow the music flag read back from TxtSetingFile after storing, so
		// the effect flag has no say here.
		if(TxtSetingFile.IsMusicON() == true)
		{
			m_clsSwitherStateSprite.spriteName = "Ui_yinliangon";
			SwitherButtonON.gameObject.active = true;
			SwitherButtonOFF.gameObject.active = false;
		}
		else
		{
			m_clsSwitherStateSprite.spriteName = "Ui_yinliangoff";
			SwitherButtonON.gameObject.active = false;
			SwitherButtonOFF.gameObject.active = true;
		}
	}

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
