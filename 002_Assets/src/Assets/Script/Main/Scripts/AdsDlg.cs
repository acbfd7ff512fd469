using System.Collections;
using UnityEngine;

//自家广告：先向广告服务器取广告，取到后显示广告对话框
public class AdsDlg : MonoBehaviour
{
	public void ShowADs()
	{
		StartCoroutine(RequestAndShow(GetComponent<UIMainScene>().m_Ads));
	}

	IEnumerator RequestAndShow(GameObject clsAds)
	{
		MainSceneInit clsMainSceneInit = clsAds.GetComponent<MainSceneInit>();
		// Waits for the request to finish. The language code is "jp" for Japanese and "en" for
		// everything else.
		yield return clsMainSceneInit.RequestAds(Lgg.s_LanguageType == Lgg.LanguageType.JP ? "jp" : "en");
		// The dialog is shown only if a texture arrived.
		if (clsMainSceneInit.GetTexture())
		{
			clsAds.GetComponent<AlleVanAds>().Show(true);
		}
	}
}
