/*
 * Keeps the player's total score, the unlocked stage id, a review flag and a score for each of 20
 * stages, and saves them through BaseDataFile. Slots 0 to 2 hold score, unlock id and flag, and
 * slots 3 to 22 hold the stage scores in stage order, in both DataToString and StringToData. The
 * stage-number accessors count stages from 1.
 */
using UnityEngine;

//玩家数据存储文件(包括玩家的分数及解锁等级)
public class TxtUserFile : BaseDataFile
{
    public const int g_nChargeUnLock = 5;

    private static int m_nMyScores;     //玩家分数
    private static int[] m_lstScoresList = new int[20];      //分数列表
    private static int m_nCurUnLockID;  //解锁关卡
    private static bool m_bIsShowReview;  //显示评级

    // Use this for initialization
    protected override void InitData()
    {
        m_strDefualtFileName = "User.txt";
        SETTING_DATA_MAX_VARIABLE = 4 + m_lstScoresList.Length;

        m_nMyScores = 0;
        m_nCurUnLockID = 1;
        m_bIsShowReview = true;
        for (int i = 0; i < m_lstScoresList.Length; i++)
        {
            m_lstScoresList[i] = 0;
        }
    }

    protected override bool DataToString()
    {
        if (m_lstFileData.Count > 0)
        {
            m_lstFileData[0] = m_nMyScores;
            m_lstFileData[1] = m_nCurUnLockID;
            m_lstFileData[2] = m_bIsShowReview;
            int nIndex = 3;
            for (int i = 0; i < m_lstScoresList.Length; i++)
            {
                // Stage i + 1's score goes to slot 3 + i, so stage 1 uses slot 3 and stage 20 uses
                // slot 22.
                m_lstFileData[nIndex + i] = m_lstScoresList[i];
            }
            return true;
        }
        return false;
    }

    protected override void StringToData()
    {
        if (m_lstFileData.Count > 0)
        {
            m_nMyScores = int.Parse(m_lstFileData[0].ToString());
            m_nCurUnLockID = int.Parse(m_lstFileData[1].ToString());
            m_bIsShowReview = bool.Parse(m_lstFileData[2].ToString());
            int nIndex = 3;
            for (int i = 0; i < m_lstScoresList.Length; i++)
            {
                m_lstScoresList[i] = int.Parse(m_lstFileData[nIndex + i].ToString());
            }
        }
    }
    public static int GetUserTotalScores()
    {
        // Recomputes the total from the per-stage scores on each call and overwrites m_nMyScores,
        // so the total DataToString writes is the one from the last call here.
        m_nMyScores = 0;
        for (int i = 0; i < m_lstScoresList.Length; i++)
        {
            m_nMyScores += m_lstScoresList[i];
        }

        return m_nMyScores;
    }

    public static void SetCurStageScores(int nStage, int nScore)
    {
        // Stages count from 1, so stage 1 uses index 0 and stage 20 index 19; a stage outside 1 to
        // 20 throws IndexOutOfRangeException.
        m_lstScoresList[nStage - 1] = nScore;
    }

    public static int GetCurStageScores(int nStage)
    {
        return m_lstScoresList[nStage - 1];
    }

    public static void SetUnLockID(int nStage)
    {
        m_nCurUnLockID = nStage;
    }

    public static int GetUnLockID()
    {
        return m_nCurUnLockID;
    }

    public static void ShowReview(bool bShow)
    {
        m_bIsShowReview = bShow;
    }

    public static bool IsShowReview()
    {
        return m_bIsShowReview;
    }

    public static int GetMaxStage()
    {
        // Equals the score array length, 20.
        return m_lstScoresList.Length;
    }
}
