/*
 * Static helpers that forward to the ad, game-service and review code. SendAchievementInfo walks
 * the saved achievements and unlocks each finished one on Google on Android or on Apple on iPhone,
 * only while signed in there. Other platforms send nothing.
 */
using UnityEngine;

//广告、成就、评价提示
public class GlobalStatistics
{
    public static void ShowInterstitial()
    {
        AdstirAPI.ShowInterstitial();
    }

    //把已完成的成就发送到游戏服务(已登录时)
    public static void SendAchievementInfo()
    {
        if (!GlobalClass.g_bUsePlugs)
        {
            return;
        }
        AchievementDataFile.AchievementData_T[] lstData = AchievementDataFile.GetData();
        for (int i = 0; i < lstData.Length; i++)
        {
            if (lstData[i].eState != AchievementDataFile.AchievementState.Finished)
            {
                continue;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                if (usegoogle.IsSignIn())
                {
                    // The ID is the prefix followed by the enum name of eType; the Apple branch
                    // builds its ID the same way.
                    usegoogle.GoogleUnlockAch("GOOGLE_ACHIEVEMENT_" + lstData[i].eType);
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (useapple.IsSignIn())
                {
                    useapple.UnlockAchivement("IOS_ACHIEVEMENT_" + lstData[i].eType);
                }
            }
        }
    }

    public static bool IsShowReviewDlg()
    {
        return TxtUserFile.IsShowReview();
    }
}
