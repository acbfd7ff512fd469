/*
 * Base for menus whose images follow the current language. Subclasses fill the NGUI lists, and
 * OnInitLanguageUIData passes each NGUI button and sprite, then each uGUI button and image, to
 * Lgg. The uGUI lists are filled from all children, once one of them turns out to be empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseLggMenu : BaseMenu
{
	protected List<UIImageButton> m_lstUIImageButton = new List<UIImageButton>();
	protected List<UISprite> m_lstUISprite = new List<UISprite>();
	
	protected List<UnityEngine.UI.Button> m_lstUIButton = new List<UnityEngine.UI.Button>();
	protected List<UnityEngine.UI.Image> m_lstUIImage = new List<UnityEngine.UI.Image>();

	private void Start()
	{

	}

	protected virtual void OnLoadUGUI()
	{
		// The true argument also collects inactive children, so parts of the menu that are hidden
		// now are still localized.
		UnityEngine.UI.Image[] clsAllImage = gameObject.GetComponentsInChildren<UnityEngine.UI.Image>(true);
		UnityEngine.UI.Button[] clsAllButton = GetComponentsInChildren<UnityEngine.UI.Button>(true);


		for(int i = 0;i < clsAllImage.Length;i++)
		{
			m_lstUIImage.Add(clsAllImage[i]);
		}

		for(int i = 0;i < clsAllButton.Length;i++)
		{
			m_lstUIButton.Add(clsAllButton[i]);
		}
	}

	public override void OnInitLanguageUIData ()
	{
		base.OnInitLanguageUIData ();

		foreach(UIImageButton clsImageButton in m_lstUIImageButton)
		{
			Lgg.setImageButton(clsImageButton);
		}

		foreach(UISprite clsSprite in m_lstUISprite)
		{
			Lgg.setSprite(clsSprite);
		}

		if(m_lstUIButton.Count == 0 || m_lstUIImage.Count == 0)
		{
			OnLoadUGUI();
		}


		foreach(UnityEngine.UI.Button clsButton in m_lstUIButton)
		{
			Lgg.setImageButton(clsButton);
		}

		foreach(UnityEngine.UI.Image clsImage in m_lstUIImage)
		{
			// Only images that already have a sprite assigned are passed to Lgg.
			if(clsImage.sprite)
				Lgg.setSprite(clsImage);
		}
	}
}
