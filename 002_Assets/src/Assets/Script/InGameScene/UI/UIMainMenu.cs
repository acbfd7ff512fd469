/*
 * Main menu that finds its sibling Shop, SettingDlg and HelpDlg objects through paths relative to
 * its parent and opens them from button handlers. It opens store pages and achievement screens
 * according to the running platform. It also keeps a single mute toggle in step with the settings
 * file and the two audio managers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class UIMainMenu : BaseLggMenu
{
	private AudioManager m_clsMusicList;
	private AudioManager m_clsAudioEffectList;
	
	public Sprite MusicOnN;
	public Sprite MusicOnP;
	public Sprite MusicOffN;
	public Sprite MusicOffP;
	
	private UIShop m_Shop;
	private UISetLanguage m_SettingDlg;
	private UIHelpDlg m_HelpDlg;

	// Use this for initialization
	void Awake ()
	{
		
	}

	protected override void OnLoadUGUI ()
	{
		m_lstUIImage.Add(transform.FindChild("Title").GetComponent<Image>());
	}

	void Start ()
	{
		m_clsMusicList = GameObject.Find("2DSound/BGList").GetComponent<AudioManager>();
		m_clsAudioEffectList = GameObject.Find("2DSound/AudioEffectList").GetComponent<AudioManager>();
		// The "../" paths resolve from this object's parent, so these dialogs must be siblings of
		// the menu.
		m_Shop = transform.Find("../Shop").GetComponent<UIShop>();
		m_SettingDlg = transform.Find("../SettingDlg").GetComponent<UISetLanguage>();
		m_HelpDlg = transform.Find("../HelpDlg/Scroll View").GetComponent<UIHelpDlg>();
		// The first child Toggle is taken as the music switch and its state is loaded from
		// settings before its sprites are set.
		Toggle tg = GetComponentInChildren<Toggle>();
		if(tg)
		{
			tg.isOn = TxtSetingFile.IsMusicON();
			SetMuteButton(tg);
		}
	}
	
	public void OnStartClicked()
	{
		GlobalClass.NextScence(GlobalClass.ScenceName.Game);
	}
	
	/// <summary>
	/// Records the visit event and opens the store page for the platform. Platforms that are
	/// neither iPhone nor Android open both store pages.
	/// </summary>
	public void OnMoreGameClicked()
	{
		AchievementDataFile.AddEventNormal(AchievementDataFile.AchievementType.VisitMoreGame);
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// AppStore
			GlobalStatistics.SendAchievementInfo();
			Application.OpenURL("itms-apps://itunes.apple.com/jp/artist/sample-studio/id000000000");
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			// Google Play
			GlobalClass.g_bUnlockAchiv = true;
			Application.OpenURL("https://play.google.com/store/apps/developer?id=SampleStudio");
		}
		else
		{
			//AppSrore
			GlobalStatistics.SendAchievementInfo();
			Application.OpenURL("https://itunes.apple.com/jp/artist/sample-studio/id000000000");
			// Google Play
			Application.OpenURL("https://play.google.com/store/apps/developer?id=SampleStudio");
		}
	}

	public void OnHelpClicked()
	{
		m_HelpDlg.transform.parent.gameObject.SetActive(true);
		m_HelpDlg.Show(true);
	}

	public void OnAchivementClicked()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			usegoogle.ShowAchievementUI();
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			useapple.ShowAchievementUI ();
		}
	}
	
	public void OnShopClicked()
	{
		m_Shop.Show(true);
	}
	
	public void OnOptionClicked()
	{
		m_SettingDlg.Show(true);
	}
	
	/// <summary>
	/// The same value goes to both the music and effect switches. Volumes are then read back from
	/// settings, so both audio managers reflect the new state before it is saved.
	/// </summary>
	public bool Mute
	{
		set
		{
			TxtSetingFile.MusicSwitcher(value);
			TxtSetingFile.AudioEffectSwitcher(value);
			m_clsMusicList.SetVolume(TxtSetingFile.GetMusicVolume());
			m_clsAudioEffectList.SetVolume(TxtSetingFile.GetAudioEffectVolume());
			GlobalClass.SaveAllFiles();
		}
	}

	/// <summary>
	/// SpriteState is a struct, so it is copied, changed and assigned back. Changing it in place
	/// would not affect the toggle.
	/// </summary>
	public void SetMuteButton(Toggle toggle)
	{
		Debug.Log("SetMuteButton" + toggle.isOn);
		if(toggle.isOn)
		{
			toggle.image.sprite = MusicOnN;
			SpriteState sp = toggle.spriteState;
			sp.pressedSprite = MusicOnP;
			toggle.spriteState = sp;
		}
		else
		{
			toggle.image.sprite = MusicOffN;
			SpriteState sp = toggle.spriteState;
			sp.pressedSprite = MusicOffP;
			toggle.spriteState = sp;
		}
		toggle.image.SetNativeSize();
	}
}
