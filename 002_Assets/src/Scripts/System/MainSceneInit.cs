/*
 * Requests one image advert from an ad server, downloads its picture and passes the texture and
 * link to the ad component on the same object, then reports clicks or closes back to the server.
 * Awake must cache that component before RequestAds is run as a coroutine. ClickAds and CloseAds
 * do nothing until a parsed response has set uuid.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class MainSceneInit:MonoBehaviour
{
	private bool adready;
	private Texture imgad;
	private string img_url;
	private string link_url;
	private int img_w;
	private int img_h;
	private string uuid;
	AlleVanAds m_clsAlleVanAds;
	public string m_strAdServer = "http://203.0.113.10";

	void Awake()
	{
		adready = false;
		imgad = null;
		m_clsAlleVanAds = GetComponent<AlleVanAds>();
	}

	public IEnumerator RequestAds(string language)
	{
		string pagename	= "com.allevan.korokoro";
		// Device type sent to the server: 1 by default, 2 when running on iPhone.
		string dt = "1";
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			dt = "2";
		}
		
		string ori = "2";
        string sw = Screen.width.ToString();
        string sh = Screen.height.ToString();
        string http = m_strAdServer + "/api-server/api/dtb_ad/ad/pkg=" +
            pagename + "&dt=" + dt + "&ori=" + ori + "&w=" + sw + "&h=" + sh + "&l=" + language;
		WWW ret = new WWW(http);
		yield return ret;

		if (ret.error != null)
		{
			Debug.LogError("error:" + ret.error);
			yield break;
		}
		if (string.IsNullOrEmpty(ret.text))
		{
			Debug.LogError("empty");
			yield break;
		}
		string retxt = ret.text;
		JsonData jsroot = JsonMapper.ToObject(retxt);
		JsonData jsdata = jsroot["data"];
		// uuid is stored before the picture is downloaded, so click and close reports can still be
		// sent when the image request later fails.
		uuid = (string)jsdata["uuid"];
		JsonData jsitem = jsdata["items"][0];
		img_url = (string)jsitem["img_url"];
		link_url = (string)jsitem["link_url"];
		string iw = (string)jsitem["img_width"];
		// TryParse leaves the size at 0 when the string is not a number.
		int.TryParse(iw, out img_w);
		string ih = (string)jsitem["img_height"];
		int.TryParse(ih, out img_h);
		WWW adpic = new WWW(img_url);
		yield return adpic;
		if (adpic.error != null)
		{
			yield break;
		}
		adready = true;
		imgad = adpic.texture;
		m_clsAlleVanAds.SetData(imgad,link_url);
	}
	
	public void ClickAds()
	{
		if (uuid != null)
		{
			StartCoroutine(ProcessAds(true));
		}
	}

	public void CloseAds()
	{
		if (uuid != null)
		{
			StartCoroutine(ProcessAds(false));
		}
	}

	IEnumerator ProcessAds(bool click)
	{
		// The r parameter is 1 for a click and 2 for a close.
		string http = string.Format("{0}/api-server/api/dtb_ad/adst/uuid={1}&r={2}", m_strAdServer, uuid, click ? 1 : 2);
		WWW ret = new WWW(http);
		yield return ret;
		Debug.Log(ret.text);
	}

	public Texture GetTexture()
	{
		return imgad;
	}
	
	public string GetURL()
	{
		return link_url;
	}
}
