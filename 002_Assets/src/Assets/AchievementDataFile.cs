/*
 * Keeps the game's achievement progress and per-item usage counts in static arrays, and maps them
 * to and from a flat list of saved values through the BaseDataFile overrides. StringToData fills
 * the arrays from the loaded list and recomputes the all-finished flag. DataToString writes them
 * back in the same order: a count and a state for each of the 11 achievements, then 35 item
 * counters. Gameplay code reports progress through AddEventNormal and AddEventUseItemData, which
 * change the counters in place and mark an achievement Finished once its target is met.
 */
using System;
using UnityEngine;

//成就
public class AchievementDataFile : BaseDataFile
{
    //成就类型
    public enum AchievementType
    {
        /// <summary>
        /// Each member's numeric value is also its index in m_tagAchievementData, so the order here
        /// must match the order of that array's entries.
        /// </summary>
        GameTimes10,            //关卡次数 10
        GameTimes50,            //关卡次数 50
        GameTimes100,           //关卡次数 100
        GameOverTimes50,        //失败次数 50
        VisitMoreGame,          //拜访游戏 1
        UseItemTypeNum10,       //元素使用超过xx种 10
        UseItemTypeALL,         //元素种类使用全 18
        FinishTheGameWith3M,    //3星过关
        FinishTheGameWith5M,    //5星过关
        FinishTheGameWith10M,   //10星过关
        FinishTheGameWith15M,   //15星过关
        MAX_ACHIEVEMENT_COUNT
    }

    //成就状态
    public enum AchievementState
    {
        Unfinished = 0,     //未完成
        Finished = 1,       //完成
    };

    //成就结构
    public struct AchievementData_T
    {
        public AchievementType eType;
        public int nCurCount;
        public int nMaxCount;
        public AchievementState eState;

        public AchievementData_T(AchievementType Type, int MaxCount)
        {
            eType = Type;
            nCurCount = 0;
            nMaxCount = MaxCount;
            eState        = AchievementState.Unfinished;
        }
    }
    /// <summary>
    /// Must equal the number of achievement entries, since save, load and the slot count each loop
    /// over exactly this many pairs.
    /// </summary>
    public const int MAX_ACHIEVEMENT_COUNT = 11; //当前成就数目

    public const int MAX_ALL_ITEM_COUNT = 35;       //理论最大值35种道具
    public const int MAX_ALL_ITEM_COUNT_FIX = 26;    //现在可以配置的关卡数目
    public const int MAX_EDITABLE_COUNT = 18;       //现在可以配置的关卡数目

    private static bool m_bIsAllFinished = false;   //是否全部完成
    /// <summary>
    /// Array position equals the AchievementType value: UseItemTypeNum10 is index 5 with target 10,
    /// and UseItemTypeALL is index 6 with target 18.
    /// </summary>
    public static AchievementData_T[] m_tagAchievementData = new AchievementData_T[]
    {
        new AchievementData_T(AchievementType.GameTimes10, 10),
        new AchievementData_T(AchievementType.GameTimes50, 50),
        new AchievementData_T(AchievementType.GameTimes100, 100),
        new AchievementData_T(AchievementType.GameOverTimes50, 50),
        new AchievementData_T(AchievementType.VisitMoreGame, 1),
        new AchievementData_T(AchievementType.UseItemTypeNum10, 10),
        new AchievementData_T(AchievementType.UseItemTypeALL, MAX_EDITABLE_COUNT),
        new AchievementData_T(AchievementType.FinishTheGameWith3M, 1),
        new AchievementData_T(AchievementType.FinishTheGameWith5M, 1),
        new AchievementData_T(AchievementType.FinishTheGameWith10M, 1),
        new AchievementData_T(AchievementType.FinishTheGameWith15M, 1)
    };
    /// <summary>
    /// One counter per item type, indexed by the item type's numeric value; AddEventUseItemData
    /// stops each counter at 3.
    /// </summary>
    public static int[] m_tagItemUseData = new int[MAX_ALL_ITEM_COUNT];

    protected override void InitData()
    {
        m_strDefualtFileName  = "AchievementData.txt";
        // Two saved values per achievement plus one per item counter: 11 * 2 + 35 = 57.
        SETTING_DATA_MAX_VARIABLE = MAX_ACHIEVEMENT_COUNT * 2 + MAX_ALL_ITEM_COUNT;

        for (int i = 0; i < m_tagItemUseData.Length; i++ )
        {
            m_tagItemUseData[i] = 0;
        }

    }

    protected override bool DataToString()
    {
        // Writes by index rather than appending, so the list must already hold at least 57
        // entries; an empty list writes nothing and returns false.
        if (m_lstFileData.Count > 0)
        {
            //成就记录
            int index = 0;
            for (int max = 0; max < MAX_ACHIEVEMENT_COUNT; max++ )
            {
                m_lstFileData[index] = m_tagAchievementData[max].nCurCount.ToString();
                index++;
                m_lstFileData[index] = ((int)m_tagAchievementData[max].eState).ToString();
                index++;
            }

            //使用的元素道具记录
            for (int i = 0; i < m_tagItemUseData.Length; i++)
            {
                // Stored as an int, not a string; StringToData calls ToString before parsing, so
                // both forms read back.
                m_lstFileData[index] = m_tagItemUseData[i];
                index++;
            }
            return true;
        }
        return false;
    }
    protected override void StringToData()
    {
        if (m_lstFileData.Count > 0)
        {
            m_bIsAllFinished = true; //设定状态机为真，下面的成就循环如果有某个没完成，那么这个成就文件将把这个状态标记为假
            int index = 0;
            //成就状态
            for (int i = 0; i < MAX_ACHIEVEMENT_COUNT; i++)
            {
                // Reads the layout DataToString writes: slots 0 to 21 alternate count and state,
                // and slots 22 to 56 hold the item counters.
                m_tagAchievementData[i].nCurCount = int.Parse(m_lstFileData[index].ToString());
                index++;
                m_tagAchievementData[i].eState = (AchievementState)int.Parse(m_lstFileData[index].ToString());
                index++;
                

                //状态判断，全完成才算成就文件全完成
                if (m_tagAchievementData[i].eState == AchievementState.Unfinished)
                    m_bIsAllFinished = false;
            }

            //道具使用记录
            for (int i = 0; i < m_tagItemUseData.Length; i++)
            {
                m_tagItemUseData[i] = int.Parse(m_lstFileData[index].ToString());
                index++;
            }
           
        }
    }

    //返回是否全部完成
    public static bool IsAllFinished()
    {
        // Reflects the last StringToData only; events added since then do not change it.
        return m_bIsAllFinished;
    }
    //成就数据结构获取
    public static AchievementData_T[] GetData()
    {
        

        // Returns the live static array, so callers see later updates, and writes to its elements
        // change the stored progress.
        return m_tagAchievementData;
    }
    //添加事件记录
    public static int AddEventNormal(AchievementType eType)
    {
        int id = (int)eType;

        // The count keeps growing past the target; once it reaches nMaxCount the state becomes
        // Finished and is never set back here. GameTimes10 finishes on its 10th call.
        m_tagAchievementData[id].nCurCount++;

        if (m_tagAchievementData[id].nCurCount >= m_tagAchievementData[id].nMaxCount)
        {
             m_tagAchievementData[id].eState = AchievementState.Finished;
        }

        return m_tagAchievementData[id].nCurCount;
    }
    public static int AddEventUseItemData(ItemCtrlBase.ItemType eType)
    {
        int nItemID = (int)eType;

        // Only types below RotateArrow, plus AIConveyor_Anticlockwise, count toward the item
        // achievements; any other type returns -1 and changes nothing.
        if (eType < ItemCtrlBase.ItemType.RotateArrow || eType == ItemCtrlBase.ItemType.AIConveyor_Anticlockwise ) //元素id从Wall到AIConveyor_Anticlockwise
        {
            // The counter stops at 3, so it equals 2 exactly once per type: 0 to 1 returns -2, 1
            // to 2 is counted, and 2 to 3 and every later call return -2.
            if (AchievementDataFile.m_tagItemUseData[nItemID] <= 2)
            {
                AchievementDataFile.m_tagItemUseData[nItemID]++;
            }

            if (AchievementDataFile.m_tagItemUseData[nItemID] == 2)
            {
                // A type counts as used on its second use, adding one to both item-variety
                // achievements.
                int nID = (int)AchievementType.UseItemTypeNum10;

                m_tagAchievementData[nID].nCurCount++;

                if (m_tagAchievementData[nID].nCurCount >= m_tagAchievementData[nID].nMaxCount)
                {
                    m_tagAchievementData[nID].eState = AchievementState.Finished; ;
                }

                nID = (int)AchievementType.UseItemTypeALL;

                m_tagAchievementData[nID].nCurCount++;
                if (m_tagAchievementData[nID].nCurCount >= MAX_EDITABLE_COUNT)
                {
                    m_tagAchievementData[nID].eState = AchievementState.Finished; ;
                }

                // nID now points at UseItemTypeALL, so the caller gets the number of distinct item
                // types counted so far.
                return m_tagAchievementData[nID].nCurCount;
            }

            // -2 means the type is tracked but this use added no new type; -1 means the type is
            // not tracked.
            return -2;
        }
        else
        { 
            return -1;
        }

    }

}
