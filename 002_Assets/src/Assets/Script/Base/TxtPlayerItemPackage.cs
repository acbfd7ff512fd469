/*
 * Keeps the player's coin total and per-item counts in static ItemCountList fields and saves them
 * through the BaseDataFile text-file machinery. InitData fills the built-in counts and sets the
 * slot count. DataToString copies coins and package counts into m_lstFileData, and StringToData
 * parses them back in the same order. GetEditItemList combines package and built-in counts with
 * what the scene recorder reports as used, and a Q key press forces a save.
 */
using UnityEngine;

//玩家道具数量存储文件(仅限于游戏场景内获得的数量，不包括体验关)
public class TxtPlayerItemPackage : BaseDataFile
{
    //包中的数量
    public static ItemCountList m_lstPackageItemList = new ItemCountList();
    //扣除一般关卡固有的数量
    public static ItemCountList m_lstSystemItemList = new ItemCountList();
    //编辑关卡中可用的数量
    public static ItemCountList m_lstEditItemList = new ItemCountList();
    //在编辑关卡中消费的道具数量
    public static ItemCountList m_lstCostItemList = new ItemCountList();

    /// <summary>
    /// Gives each item id from 0 to 34 a built-in count of 1, so all 35 ids start with one unit
    /// before package counts are added in GetEditItemList.
    /// </summary>
    private void InitSysItemList()
    {
        //自主编辑关卡固有的数量
        m_lstSystemItemList.SetData(0,  1);    //Wall
        m_lstSystemItemList.SetData(1,  1);    //Start
        m_lstSystemItemList.SetData(2,  1);    //Star
        m_lstSystemItemList.SetData(3,  1);    //Goal
        m_lstSystemItemList.SetData(4,  1);    //Ball
        m_lstSystemItemList.SetData(5,  1);    //Rock
        m_lstSystemItemList.SetData(6,  1);    //PotionRed
        m_lstSystemItemList.SetData(7,  1);    //PotionBlue
        m_lstSystemItemList.SetData(8,  1);    //PotionGreen
        m_lstSystemItemList.SetData(9,  1);    //Fire
        m_lstSystemItemList.SetData(10, 1);    //Poison
        m_lstSystemItemList.SetData(11, 1);    //Thunder
        m_lstSystemItemList.SetData(12, 1);    //Conveyor_Right
        m_lstSystemItemList.SetData(13, 1);    //Conveyor_Left
        m_lstSystemItemList.SetData(14, 1);    //Conveyor_Up
        m_lstSystemItemList.SetData(15, 1);    //Conveyor_Down
        m_lstSystemItemList.SetData(16, 1);    //ConveyorClockwise
        m_lstSystemItemList.SetData(17, 1);    //ConveyorAnticlockwise  
        m_lstSystemItemList.SetData(18, 1);    //AIConveyor_Right
        m_lstSystemItemList.SetData(19, 1);    //AIConveyor_Left
        m_lstSystemItemList.SetData(20, 1);    //AIConveyor_Up
        m_lstSystemItemList.SetData(21, 1);    //AIConveyor_Down
        m_lstSystemItemList.SetData(22, 1);    //AIConveyorClockwise
        m_lstSystemItemList.SetData(23, 1);    //AIConveyorAnticlockwise  
        m_lstSystemItemList.SetData(24, 1);    //Key
        m_lstSystemItemList.SetData(25, 1);    //Door    
        m_lstSystemItemList.SetData(26, 1);    //Ice
        m_lstSystemItemList.SetData(27, 1);    //Water
        m_lstSystemItemList.SetData(28, 1);    //Lava
        m_lstSystemItemList.SetData(29, 1);    //Temple
        m_lstSystemItemList.SetData(30, 1);    //Chest
        m_lstSystemItemList.SetData(31, 1);    //Trap    
        m_lstSystemItemList.SetData(32, 1);    //TrapOK
        m_lstSystemItemList.SetData(33, 1);    //Arrow
        m_lstSystemItemList.SetData(34, 1);    //Land  
    }
    // Use this for initialization
    protected override void InitData()
    {
        InitSysItemList();

        m_strDefualtFileName = "PlayerItemPackage.txt";//文件名可修改
        // One slot for coins plus one slot per package item, with coins at slot 0 and item i at
        // slot 1 + i.
        SETTING_DATA_MAX_VARIABLE = 1 + m_lstPackageItemList.nCount; 
    }

    public override void WriteFile()
    {
        m_bIsReadEnd = true;

        base.WriteFile();
    }

    protected override bool DataToString()
    {
        // An empty package list returns false without touching m_lstFileData.
        if (m_lstPackageItemList.nCount > 0)
        {
            int applyIndex = 0;
            //金币数量
            m_lstFileData[applyIndex] = PlayerData.g_tagPlayerData.m_nMyCoins;
            applyIndex++;
            //道具包中数量
            for (int i = 0; i < m_lstPackageItemList.nCount; i++)
            {
                // Offset by one past the coin slot, so item 0 lands in slot 1 and item 4 in slot
                // 5.
                m_lstFileData[applyIndex + i] = m_lstPackageItemList.GetData(i);
            }

            return true;
        }
        return false;
    }


    protected override void StringToData()
    {
        if (m_lstFileData.Count > 0)
        {
            int applyIndex = 0;
            // Slots are read back in write order, and int.Parse throws if a slot holds non-numeric
            // text.
            PlayerData.g_tagPlayerData.m_nMyCoins = int.Parse(m_lstFileData[applyIndex].ToString());
            applyIndex++;
            for (int i = 0; i < m_lstPackageItemList.nCount; i++)
            {
                int nCount = int.Parse(m_lstFileData[applyIndex + i].ToString());
                m_lstPackageItemList.SetData(i,nCount);
            }
        }
    }

    void Update()
    {
        // Checked every frame; a Q press saves the current coins and package counts right away.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            WriteFile();
        }
    }

    //返回可编辑性数量
    public ItemCountList GetEditItemList()
    {
        // Adds package and built-in counts, then subtracts the items the scene recorder reports as
        // used, through ItemCountList's operators; the result also replaces the static
        // m_lstEditItemList.
        m_lstEditItemList = m_lstPackageItemList + m_lstSystemItemList - GlobalClass.m_clsScenceRecorder.GetUseItemList();
        return m_lstEditItemList;
    }
}
