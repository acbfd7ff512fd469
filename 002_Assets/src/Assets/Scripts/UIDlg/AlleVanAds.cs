/*
 * Shows an ad whose picture and link come from SetData, which relies on Start having already found
 * the texture. The ad button reports the click to MainSceneInit and opens the link, and the close
 * button reports the close and hides the panel.
 */
using UnityEngine;

public class AlleVanAds : BaseMenu
{
	public Texture m_clsTexture;


	private UITexture m_clsAdsTexture;

	private string m_strURL;

	private void Start()
	{
		GameObject clsShowAdsButton = transform.FindChild("Show_Ads_Button").gameObject;
		UIEventListener.Get(clsShowAdsButton).onClick = OnShowAds;
		
		GameObject clsCloseButton = transform.FindChild("Close_Button").gameObject;
		UIEventListener.Get(clsCloseButton).onClick = OnClose;
		
		m_clsAdsTexture = transform.FindChild("Adv_Texture").GetComponent<UITexture>();
	}

	/// <summary>
	/// Static, so it survives across instances: only the first display starts platform sign-in, and
	/// any later display hides the panel at once.
	/// </summary>
	private static bool s_bIsShow = false;
	protected override void OnShow ()
	{
		base.OnShow ();

		Debug.Log("s_bIsShow:" + s_bIsShow);
		if(s_bIsShow)
		{
			Show(false);
		}
		else
		{
			s_bIsShow = true;
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				useapple.UserSignIn();
			}
			else if(Application.platform ==  RuntimePlatform.Android)
			{
				usegoogle.UserSignIn();
			}

		}
	}

	private void OnShowAds(GameObject button)
	{
		GetComponent<MainSceneInit>().ClickAds();
		Application.OpenURL(m_strURL);
	}
	
	private void OnClose(GameObject button)
	{
		GetComponent<MainSceneInit>().CloseAds();
		Show(false);
	}

	public void SetData(Texture clsTexture,string strURL)
	{
		m_strURL = strURL;
		m_clsAdsTexture.mainTexture = clsTexture;
	}
}
