/*
 * Picks what the main scene shows at start: the terms dialog when required, otherwise the ads
 * dialog or the main menu. It then starts the banner and opens the exit dialog on key presses.
 */
using UnityEngine;

public class UIMainScene : MonoBehaviour
{
	public TermsDlg m_Terms;
	public GameObject m_Shop;
	public UIMainMenu m_MainMenu;

	public GameObject m_Ads;

	AdsDlg m_ADdlg;

	BaseMenu m_clsExitDlg;
	void Start ()
	{
		m_ADdlg = GetComponent<AdsDlg> ();
		if (TxtSetingFile.IsShowTerms ()) {

			m_Terms.Show (true);
		} else {
			m_Terms.Show(false);

			if(GlobalClass.g_bShowGAds){
				m_ADdlg.ShowADs();
				if(Application.platform == RuntimePlatform.Android)
				{
					usegoogle.UserSignIn ();
				}
			}
			else
			{
				// Random.value lies in 0 to 1, so ads show about 20% of the time; p=0.15 shows
				// ads, p=0.5 the menu.
				float p=Random.value;
				Debug.Log("show ad:"+p);
				if(p<  0.2f)
				{
					m_ADdlg.ShowADs();
				}
				else
				{
					m_MainMenu.Show (true);

				}
			}
	
		}

		AdstirAPI.Init ();
		AdstirAPI.ShowBanner();
		// Needs a child named ExitDlg, since Update uses this reference.
		m_clsExitDlg = transform.FindChild ("ExitDlg").GetComponent<BaseMenu> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Alpha1)){
			m_clsExitDlg.Show (true);
		}
		// Unity reports the Android back button as Escape; Alpha1 works on any platform.
		if(Application.platform ==RuntimePlatform.Android )
		{
			if(Input.GetKeyDown(KeyCode.Escape)){
				m_clsExitDlg.Show (true);
			}
		}
	}
}
