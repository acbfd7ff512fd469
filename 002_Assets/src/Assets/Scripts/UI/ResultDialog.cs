/*
 * Clear-result dialog. When shown, it reads the play time from GameMenu, displays it, converts it
 * to coins, adds them to the total score and sends achievement info. While effects are enabled it
 * also plays its sound and animations and may open the review dialog. The share buttons post the
 * formatted clear time to Twitter or Facebook, through useapple on iPhone and usegoogle elsewhere.
 * The other buttons load the main menu or the next stage. Init is guarded, so it may be called
 * before Start.
 */
using UnityEngine;

public class ResultDialog : BaseMenu
{


    private GameTimer m_clsGameTimer;
    private UICoins m_clsUICoins;

    private GameMenu m_clsGameMenu;

    public AudioSource m_AudioClip;
    private UIAnimCtrl[] m_lstUIAnimCtrlList;

    bool m_bInit = false;

    /// <summary>
    /// Formatted clear time, written in OnShow and used by both share handlers; it is null until
    /// the dialog has been shown.
    /// </summary>
    string m_strGameTime;

    private ReviewDlg m_clsReviewDlg;

    /// <summary>
    /// ReviewDlg.OnShow turns this off through SetActiveEffect. While it is off, OnShow adds 0
    /// coins to the total and skips the sound, animations and review prompt, so coming back from
    /// the review dialog does not count the coins again.
    /// </summary>
    bool m_bEnableEffect = true;

    // Use this for initialization
    void Start () {

        Init();
    }

    public void Init()
    {
        if (m_bInit) return;
        m_bInit = true;
        GameObject clsShareTwitterButton = transform.FindChild("Share_Button").gameObject;
        UIEventListener.Get(clsShareTwitterButton).onClick = this.OnShareButtonToTwitterDown;

        GameObject clsShareFacebook = transform.FindChild("FaceBook_Button").gameObject;
        UIEventListener.Get(clsShareFacebook).onClick = this.OnShareButtonToFaceBook;
      


        GameObject clsReturnMainButton = transform.FindChild("Return_Main_Menu_Button").gameObject;
        UIEventListener.Get(clsReturnMainButton).onClick = this.OnReturnMainMenuButtonDown;

        GameObject clsReturnStageButton = transform.FindChild("Play_Next_Stage").gameObject;
        UIEventListener.Get(clsReturnStageButton).onClick = this.OnPlayeNextStageButtonDown;

        m_clsUICoins = transform.FindChild("CoinPanel").GetComponent<UICoins>();

        m_clsGameTimer = transform.FindChild("TimerPanel").GetComponent<GameTimer>();

        // The timer is initialised here so that OnShow can set and format times on it.
        m_clsGameTimer.Init();

        
        m_clsGameMenu = GameObject.Find("UI Root/Camera/Anchor/GameMenu").GetComponent<GameMenu>();

        m_lstUIAnimCtrlList = transform.GetComponentsInChildren<UIAnimCtrl>();

        GameObject clsReviewDlgGameObject = GameObject.Find("UI Root/Camera/Anchor/GameMenu/CommentDlg");
        m_clsReviewDlg = clsReviewDlgGameObject.GetComponent<ReviewDlg>();
    }


    void OnShareButtonToTwitterDown(GameObject button)
    {
        string strTweet;
        string strLanguage;

        if (Lgg.LanguageType.JP == Lgg.s_LanguageType)
        {
            strTweet = "CLEAR TIME " + m_strGameTime + "\nあなたも最速タイムに挑戦しよう！\n#カラクリころころ\n[iOS]https://app.example/ios \n[Android]https://app.example/android \n";
            strLanguage = "jp";
        }
        else
        {
            strTweet = "CLEAR TIME " + m_strGameTime + "\nTry and beat my time!\n#DeviceGears\n[iOS]https://app.example/ios \n[Android]https://app.example/android \n";
            strLanguage = "en";
        }

        // Every platform other than iPhone, including the editor, goes through usegoogle.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            useapple.ShareTwitter(strTweet, strLanguage);
        }
        else
        {
            usegoogle.ShareTwitter(strTweet, strLanguage);
        }

        Debug.Log("" + strTweet);
    }

    void OnShareButtonToFaceBook(GameObject button)
    {

        string strTweet;
        string strLanguage;

        if (Lgg.LanguageType.JP == Lgg.s_LanguageType)
        {
            strTweet = "CLEAR TIME " + m_strGameTime + "\nあなたも最速タイムに挑戦しよう！\n#カラクリころころ\n[iOS]https://app.example/ios \n[Android]https://app.example/android \n";
            strLanguage = "jp";
        }
        else
        {
            strTweet = "CLEAR TIME " + m_strGameTime + "\nTry and beat my time!\n#DeviceGears\n[iOS]https://app.example/ios \n[Android]https://app.example/android \n";
            strLanguage = "en";
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            useapple.ShareToFacebook(string.Empty, string.Empty, strTweet, "https://app.example/ios", string.Empty, "http://www.facebook.com/");
        }
        else
        {
            usegoogle.ShareToFacebook(string.Empty, string.Empty, strTweet, "https://app.example/android", string.Empty, "http://www.facebook.com/");
          
        }

        Debug.Log("" + strTweet);
    }

    void OnReturnMainMenuButtonDown(GameObject Button)
    {
        GlobalClass.NextScence(GlobalClass.ScenceName.MainMenu);
    }

    void OnPlayeNextStageButtonDown(GameObject Button)
    {
        // The next stage id is capped at TxtUserFile.GetMaxStage(): with a max of 20, stage 20
        // gives min(21, 20) = 20, and the same stage loads again.
        GlobalClass.SetScenceID(Mathf.Min(GlobalClass.GetScenceID() + 1, TxtUserFile.GetMaxStage()));
        GlobalClass.NextScence(GlobalClass.ScenceName.Game);
    }

    protected override void OnShow()
    {
        base.OnShow();

        // The game time is truncated to an int before it is shown and converted to coins.
        int nTime = (int)m_clsGameMenu.GetGameTime();

        m_clsGameTimer.SetTime(nTime);

        m_strGameTime = m_clsGameTimer.GetTime(nTime);

        int nCoins = CaculateCoin(nTime);
        m_clsUICoins.SetCoin(nCoins);

        Debug.Log("ResultDialog.OnShow " + nCoins);

        // CaculateCoin has already added its achievement events, even when effects are off.
        GlobalClass.UpdateTotalScore(m_bEnableEffect ? nCoins : 0);

        GlobalStatistics.SendAchievementInfo();


        if (m_bEnableEffect)
        {
            m_AudioClip.Play();

            for (int i = 0; i < m_lstUIAnimCtrlList.Length; i++)
            {
                m_lstUIAnimCtrlList[i].PlayAnim();
            }

            if (GlobalStatistics.IsShowReviewDlg())
            {
                ShowReviewDlg(true);
            }
   
        }
    }

    /// <summary>
    /// Gives two coins for a time in (0, 60], one for (60, 120], and zero above 120 or for 0 or
    /// less, since nCoin starts at 0. It also adds an achievement event for each threshold of 900,
    /// 600, 300 and 180 that the time is below. So 75 gives 1 coin and all four events, while 200
    /// gives 0 coins and the 900, 600 and 300 events.
    /// </summary>
    int CaculateCoin(int nTime)
    {
        int nCoin = 0;

        int nTimeUnit = 60;

        if (nTime > 0 && nTime <= (1 * nTimeUnit))
        {
            nCoin = 2;
        }
        else if (nTime > (1 * nTimeUnit) && nTime <= (2 * nTimeUnit))
        {
            nCoin = 1;
        }
        else if(nTime>(2*nTimeUnit))
        {
            nCoin = 0;
        }

        int nTimeCaculate = 15 * nTimeUnit;
        if (nTime < nTimeCaculate)
        {
            AchievementDataFile.AddEventNormal(AchievementDataFile.AchievementType.FinishTheGameWith15M);
        }


        nTimeCaculate = 10 * nTimeUnit;
        if (nTime < nTimeCaculate)
        {
            AchievementDataFile.AddEventNormal(AchievementDataFile.AchievementType.FinishTheGameWith10M);
        }

        nTimeCaculate = 5 * nTimeUnit;
        if (nTime < nTimeCaculate)
        {
            AchievementDataFile.AddEventNormal(AchievementDataFile.AchievementType.FinishTheGameWith5M);
        }

        nTimeCaculate = 3 * nTimeUnit;
        if (nTime < nTimeCaculate)
        {
            AchievementDataFile.AddEventNormal(AchievementDataFile.AchievementType.FinishTheGameWith3M);
        }
        
 

        return nCoin;
    }

    void ShowReviewDlg(bool bShow)
    {
        // Passes null as the fail dialog so that ReviewDlg returns to this dialog when it closes;
        // this dialog stays hidden while the review dialog shows.
        m_clsReviewDlg.SetParentDlg(null, this);
        m_clsReviewDlg.Show(bShow);
        Show(!bShow);
    }


    public void SetActiveEffect(bool bActive)
    {
        m_bEnableEffect = bActive;
    }
}
