/*
 * Spawns a stage's items from a list of item records, then starts the stage timer. Start clears
 * the shared static list and asks StageRecorder to load the current scene's stage into it.
 * CreateMap then clones one prefab per record, using the record ID as the prefab index. The item
 * at list index 1 is treated as the hard player and handed to GameMenu. SetData fills one record
 * field by field and appends it when the last column arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class MapManager : MonoBehaviour {
    /// <summary>
    /// One placed item: ID picks the prefab from m_ItemPrebList, and the rest are local position, Z
    /// rotation in degrees and XY scale.
    /// </summary>
    public struct ItemData_T
    {
        public int nID;
        public Vector2 vPos;
        public Vector2 vScale;
        public float fRot;
        public ItemData_T(int ID,Vector2 Pos,float rot,Vector2 Scale)
        {
            nID = ID;
            vPos = Pos;
            fRot = rot;
            vScale = Scale;
        }
    }
    /// <summary>
    /// Static, so it outlives this component and must be cleared before each load or records from
    /// an earlier stage remain.
    /// </summary>
    public static List<ItemData_T> m_lstItemData = new List<ItemData_T>();
    public Transform[] m_ItemPrebList;
    private StageRecorder m_clsStageRecorder;
    private ItemData_T m_tagItemData;
    private bool m_bCreateStage = true;
    private bool m_bReadTxt;
    private GameMenu m_clsGameMenu;
    void Awake()
    {
        m_clsStageRecorder = GetComponent<StageRecorder>();
        m_clsGameMenu = GameObject.Find("UI Root/Camera/Anchor/GameMenu").GetComponent<GameMenu>();
    }
    int nMaxStageFile = -1;
    void Start()
    {
        // Counts the configured stage files; only the spreadsheet branch uses this as its loop
        // bound.
        nMaxStageFile = m_clsStageRecorder.m_clsFileData.Length;
        m_bReadTxt = true;
        if (m_bReadTxt)
        {
            // Clearing before LoadFile matters because the list is shared static state.
            m_lstItemData.Clear();
            m_clsStageRecorder.LoadFile(GlobalClass.GetScenceID());
        }
        else
        {
            string strFileName;
            for (int i = 1; i <= nMaxStageFile; i++)
            {
                strFileName = "Stage" + i;
                LoadXLSX(strFileName + ".xlsx");
                m_clsStageRecorder.SetFileName(strFileName + ".txt");
                m_clsStageRecorder.WriteFile();
            }
            strFileName = "Stage" + GlobalClass.GetScenceID();
            LoadXLSX(strFileName + ".xlsx");
        }
        Debug.Log(m_lstItemData.Count);
        CreateMap();
        TimeClock clsALClock = GameObject.Find("UI Root/Camera/Anchor/GameMenu/TimeClocke/").GetComponent<TimeClock>();
        // Scene IDs start at 1, so scene 1 reads entry 0 (20) and scene 20 reads the last entry
        // (120).
        int nMaxTime = m_nStageMaxTime[GlobalClass.GetScenceID() - 1];
        clsALClock.InitTimer(nMaxTime, nMaxTime);
    }
    /// <summary>
    /// Time limits per stage, one per scene ID in order; 20 entries.
    /// </summary>
    private int[] m_nStageMaxTime = new int[] {20,20,20,
       20,20,20,
       20,20,24,
       24,32,28,
       28,36,40,
       40,40,60,
       120,120
    };
    private void CreateMap()
    {
        // With m_bCreateStage false nothing is spawned, though the timer in Start still runs.
        if (!m_bCreateStage)
            return;
        for (int i = 0; i < m_lstItemData.Count; i++)
        {
            // In Normal mode the record at index 1, the hard player, is not spawned at all, so the
            // later index 1 branch never runs there.
            if (TxtSetingFile.GetGameMode() == TxtSetingFile.GameMode.Normal && i == 1)
            {
                Debug.Log(TxtSetingFile.GetGameMode() + "   " + i);
                continue;
            }
            int nID = m_lstItemData[i].nID;
            Transform clsItem = Instantiate(m_ItemPrebList[nID], m_ItemPrebList[nID].position, m_ItemPrebList[nID].rotation);
            clsItem.parent = transform;
            // Z is kept from the prefab's world position so layering depth is not taken from the
            // two-dimensional record.
            clsItem.localPosition = new Vector3(m_lstItemData[i].vPos.x, m_lstItemData[i].vPos.y,  clsItem.transform.position.z);
            clsItem.transform.rotation = Quaternion.Euler(0, 0, m_lstItemData[i].fRot);
            clsItem.transform.localScale = new Vector3(m_lstItemData[i].vScale.x, m_lstItemData[i].vScale.y, 1.0f);
            if (i == 1)
            {
                // Every other mode registers the spawned hard player with the menu but starts it
                // inactive.
                m_clsGameMenu.SetHardPlayer(clsItem.gameObject);
                m_clsGameMenu.ActiveHardPlayer(false);
            }
        }
    }
    void Update()
    {

    }
    static int TestCount = 0;
    static string strFileName = string.Empty;
    private void LoadXLSX(string FileName)
    {
        string strPath = Application.dataPath + "/Stages/" + FileName;

        Debuger.AddLog("File.Open:" + strPath);
    }
    /// <summary>
    /// Columns arrive in order 0 to 6; column 6 completes the record and appends a copy of it to
    /// m_lstItemData.
    /// </summary>
    private void SetData(int nIndex, string strData)
    {
        switch (nIndex)
        {
            case 0:
                strFileName = strData;
                break;
            case 1:
                m_tagItemData.nID = int.Parse(strData);
                break;
            case 2:
                // Source units are divided by 100, so 250 becomes 2.5 world units.
                m_tagItemData.vPos.x = float.Parse(strData) / 100;
                break;
            case 3:
                // Y is negated as well as scaled, so 250 becomes -2.5; source Y grows downward
                // while Unity Y grows upward.
                m_tagItemData.vPos.y = float.Parse(strData) * -1 / 100;
                break;
            case 4:
                // Rotation is negated for the same flipped axis: 30 becomes -30 degrees.
                m_tagItemData.fRot = float.Parse(strData) * -1;
                break;
            case 5:
                m_tagItemData.vScale.x = float.Parse(strData);
                break;
            case 6:
                m_tagItemData.vScale.y = float.Parse(strData);
                Debug.Log("name:" + strFileName + "    " + "m_tagItemData.nID:" + m_tagItemData.nID + "    " + "m_tagItemData.vPos:" + m_tagItemData.vPos.x + ", " + m_tagItemData.vPos.y
                    + "     " + "m_tagItemData.fRot:" + m_tagItemData.fRot + "     " + "m_tagItemData.vScale:" + m_tagItemData.vScale.x + "/" + m_tagItemData.vScale.y);
                m_lstItemData.Add(m_tagItemData);
                break;
            default:
                break;
        }
    }
}
