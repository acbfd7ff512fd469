/*
 * Language settings dialog that moves a marker image over the chosen language button. A switch
 * writes the language prefix to settings, applies it through m_lgg, and refreshes this dialog's
 * text. Closing saves, then refreshes the main menu's language text.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UISetLanguage : BaseLggMenu
{
	public Image m_SelectImg;
	public Button m_En;
	public Button m_Jp;
	public UIMainMenu m_menu;
	public Lgg m_lgg;
	
	private Lgg.LanguageType m_SelectedType;
	
	protected override void OnLoadUGUI ()
	{
		m_lstUIImage.Add(transform.FindChild("Title").GetComponent<Image>());
		transform.FindChild("Version").GetComponent<Text>().text = Debuger.m_strVersion;
	}

	// Use this for initialization
	void Start ()
	{
		// Any language other than JP puts the marker on the English button.
		m_SelectedType = Lgg.s_LanguageType;
		if(m_SelectedType == Lgg.LanguageType.JP)
		{
			m_SelectImg.transform.position = m_Jp.transform.position;
		}
		else
		{
			m_SelectImg.transform.position = m_En.transform.position;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void CloseSetting()
	{
		GlobalClass.SaveAllFiles();
		this.Show(false);
		m_menu.OnInitLanguageUIData();
	}
	
	public void SwitchToEN()
	{
		m_SelectImg.transform.position = m_En.transform.position;
		TxtSetingFile.SetLanguageType("UK_");
		m_lgg.SetLanguage(TxtSetingFile.GetLanguageType());
		OnInitLanguageUIData();
	}
	
	public void SwitchToJP()
	{
		m_SelectImg.transform.position = m_Jp.transform.position;
		TxtSetingFile.SetLanguageType("JP_");
		m_lgg.SetLanguage(TxtSetingFile.GetLanguageType());
		OnInitLanguageUIData();
	}
}
