/*
 * Stage-clear score screen. Each time it is shown it records a GOOD result and sets the icon,
 * sound and star count for it. It stores the score under the current stage id in the normal or
 * hard-mode user file. With plugins on and the player signed in, it submits the combined total of
 * both files to the platform leaderboard and unlocks stage achievements. Clearing stage 20 in
 * normal mode also unlocks hard mode.
 */
using UnityEngine;

public class ResultScore : BaseMenu {

    UISprite m_clsResult_icon;
    UIScore m_clsUIScore;
    /// <summary>
    /// Three star sprites, filled in Awake from the children Star_BG_1/StarIcon_1 through
    /// Star_BG_3/StarIcon_3.
    /// </summary>
    UISprite[] m_lstStar = new UISprite[3];
    /// <summary>
    /// These values are also the star count and the stored stage score, so GOOD is 1 star and
    /// PERFECT is 3.
    /// </summary>
    public enum SuccessState
    {
        GOOD = 1,
        GREAT = 2,
        PERFECT =3,     
    }

    SuccessState m_eSate= SuccessState.GOOD;
    /// <summary>
    /// SetResult plays the clip at index state minus one, so the entries must be in GOOD, GREAT,
    /// PERFECT order and the array needs all three.
    /// </summary>
    public AudioSource[] m_AudioClip = new AudioSource[3];


    /// <summary>
    /// Returned by GetStateText; it stays "NULL" until OnShow runs.
    /// </summary>
    string m_strSuccessState = "NULL";
    void Awake()
    {
        m_clsResult_icon = transform.FindChild("Result_Icon").GetComponent<UISprite>();

        for (int i = 0; i < m_lstStar.Length; i++  )
        {
            int j = i + 1;
            string strStar = "Star_BG_" + j + "/StarIcon_" + j;

            m_lstStar[i] = transform.FindChild(strStar).GetComponent<UISprite>();
        }

        m_clsUIScore= transform.FindChild("ScoreBar/NumberMgr").GetComponent<UIScore>();
    }



    protected override void OnShow()
    {
        base.OnShow();

        // The state is reset to GOOD on every showing, so the stored score, the star count and the
        // achievement checks below all see 1.
        m_eSate = SuccessState.GOOD;
        m_strSuccessState = "GOOD";
        SetResult(m_eSate);

        // The score widget shows the state value, which is 1 for GOOD.
        m_clsUIScore.SetScoreText((int)m_eSate);

        if (TxtSetingFile.GetGameMode() == TxtSetingFile.GameMode.Normal)
        {
            // Normal mode saves into TxtUserFile and any other mode into TxtUserHardModeFile,
            // keyed by the GlobalClass scene id.
            TxtUserFile.SetCurStageScores(GlobalClass.GetScenceID(), (int)m_eSate);
        }
        else
        {
            TxtUserHardModeFile.SetCurStageScores(GlobalClass.GetScenceID(), (int)m_eSate);
        }

        // This is read after the current score is stored, so the submitted total includes this
        // clear; it sums the normal and hard-mode totals.
        int nScore = TxtUserFile.GetUserTotalScores() + TxtUserHardModeFile.GetUserTotalScores();

        // Finishing stage 20 in normal mode lifts the hard-mode lock.
        if (GlobalClass.GetScenceID()== 20 && TxtSetingFile.GetGameMode() == TxtSetingFile.GameMode.Normal)
        {
            TxtSetingFile.LockHardMode(false);
        }

        // Scores and achievements go out only when plugins are enabled and the player is signed
        // in, through usegoogle on Android and useapple on iPhone; other platforms send nothing.
        if (GlobalClass.g_bUsePlugs)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (usegoogle.IsSignIn())
                {
                    usegoogle.GoogleSubmitScore("GOOGLE_LEADERBOARD_ID", nScore);
                    // Achievements are sent right after the score, and only once the sign-in check
                    // has passed.
                    SendAchievementInfo();
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (useapple.IsSignIn())
                {
                    useapple.SubmitScore("IOS_LEADERBOARD_ID", nScore);
                    SendAchievementInfo();
                }
            }
        }
 
    }

    void SetResult(SuccessState eState)
    {
        switch (eState)
        {
            case SuccessState.GOOD:
                m_clsResult_icon.spriteName = "Ui_chenggong_good";

                m_AudioClip[(int)eState-1].Play();
                break;
            case SuccessState.GREAT:
                m_clsResult_icon.spriteName = "Ui_chenggong_great";
                m_AudioClip[(int)eState - 1].Play();
                break;
                
            case SuccessState.PERFECT:
                m_clsResult_icon.spriteName = "Ui_chenggong_perfect";
                m_AudioClip[(int)eState - 1].Play();
                break;           

            default:
                break;
        }

        int nScore = (int)eState;

        // Stars whose index is below the state value are shown: GOOD (1) shows star 1 and hides
        // stars 2 and 3.
        for (int i= 0; i< m_lstStar.Length; i++  )
        {
            if (i < nScore)
            {
                NGUITools.SetActive(m_lstStar[i].gameObject, true);
            }
            else
            {
                NGUITools.SetActive(m_lstStar[i].gameObject, false);
            }
        }
    }

    /// <summary>
    /// Returns the current state as an int from 1 to 3, matching the stored score.
    /// </summary>
    public int GetScores()
    {
        return (int)m_eSate;
    }

    /// <summary>
    /// Unlocks one achievement for clearing stage 1, 3, 5, 10 or 15. Stage 20 unlocks one
    /// achievement in normal mode and another in any other mode, plus a further one when the state
    /// is PERFECT. Other stage ids unlock nothing.
    /// </summary>
    void SendAchievementInfo()
    {
        switch (GlobalClass.GetScenceID())
        {
            case 1:
                if (GlobalClass.g_bUsePlugs)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        usegoogle.GoogleUnlockAch("GOOGLE_ACHIEVEMENT_ID_1");

                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        useapple.UnlockAchivement("IOS_ACHIEVEMENT_ID_1");
                    }
                }
                break;
            case 3:
                if (GlobalClass.g_bUsePlugs)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        usegoogle.GoogleUnlockAch("GOOGLE_ACHIEVEMENT_ID_2");
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        useapple.UnlockAchivement("IOS_ACHIEVEMENT_ID_2");
                    }
                }
                break;
            case 5:
                if (GlobalClass.g_bUsePlugs)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        usegoogle.GoogleUnlockAch("GOOGLE_ACHIEVEMENT_ID_3");
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        useapple.UnlockAchivement("IOS_ACHIEVEMENT_ID_3");
                    }
                }
                break;
            case 10:
                if (GlobalClass.g_bUsePlugs)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        usegoogle.GoogleUnlockAch("GOOGLE_ACHIEVEMENT_ID_4");
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        useapple.UnlockAchivement("IOS_ACHIEVEMENT_ID_4");
                    }
                }
                break;
            case 15:
                if (GlobalClass.g_bUsePlugs)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        usegoogle.GoogleUnlockAch("GOOGLE_ACHIEVEMENT_ID_5");
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        useapple.UnlockAchivement("IOS_ACHIEVEMENT_ID_5");
                    }
                }
                break;
            case 20:
                if (TxtSetingFile.GetGameMode() == TxtSetingFile.GameMode.Normal)
                {
                    if (GlobalClass.g_bUsePlugs)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            usegoogle.GoogleUnlockAch("GOOGLE_ACHIEVEMENT_ID_6");
                        }
                        else if (Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            useapple.UnlockAchivement("IOS_ACHIEVEMENT_ID_6");
                        }
                    }
                }
                else
                {
                    if (GlobalClass.g_bUsePlugs)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            usegoogle.GoogleUnlockAch("GOOGLE_ACHIEVEMENT_ID_8");
                        }
                        else if (Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            useapple.UnlockAchivement("IOS_ACHIEVEMENT_ID_8");
                        }
                    }
                }

                if (m_eSate == SuccessState.PERFECT)
                {
                    if (GlobalClass.g_bUsePlugs)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            usegoogle.GoogleUnlockAch("GOOGLE_ACHIEVEMENT_ID_7");
                        }
                        else if (Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            useapple.UnlockAchivement("IOS_ACHIEVEMENT_ID_7");
                        }
                    }

                }
                break;
            default:
                break;


        }
    }

    public string GetStateText()
    {
        return m_strSuccessState;
    }
}
