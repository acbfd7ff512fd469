/*
 * Loads and saves a stage's item layout, moving MapManager.m_lstItemData to and from a flat list
 * of values: the item count, then six values per item (id, x, y, rotation, scale x, scale y).
 * LoadFile picks the source: either the stage's bundled TextAsset, parsed by TextAssetRead, or the
 * base file reader with Stages/Stage1.txt as the default. DataToString and WriteFile save the
 * current map, and Update triggers a save when the 3 key is pressed.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using UnityEngine;

//存储关卡信息的读取和保存的文件
public class StageRecorder : BaseDataFile
{
    /// <summary>
    /// Set to true only when StringToData parses non-empty file data; TextAssetRead leaves it
    /// unchanged.
    /// </summary>
    private static bool s_bExitScenceFile = false;
    private struct Head
    {
        public int nAllItemCount;
    }

    private int nCurStage;
    private Head m_clsHead;
    private ArrayList m_lstItemData = new ArrayList();
    public TextAsset[] m_clsFileData;

    public static bool IsExitScenceFile()
    {
        return s_bExitScenceFile;
    }

    void Awake()
    {
    }

    public void LoadFile(int nStageID)
    {
        nCurStage = nStageID;

        // Takes the TextAsset path whenever the first slot is assigned; the file name set here is
        // used only by later saves.
        if (m_clsFileData[0])
        {
            SetFileName("Stage" + nStageID + ".txt");
            TextAssetRead();
        }
        else
        {
            Debug.Log("BaseDataFile::Init() ClassName:" + m_strClassName);
            // Without assets, the base class is initialised and the target file falls back to
            // Stages/Stage1.txt, whatever nStageID is.
            Init("StageRecorder", true);
            m_strDefualtFileName = "Stage1.txt";
            fileInfo = new FileInfo(Application.dataPath + "/Stages/" + m_strDefualtFileName);
        }
    }

    //设置文件名(做存储用)
    public void SetFileName(string FileName)
    {
        m_strDefualtFileName = FileName;
        fileInfo = new FileInfo(Application.dataPath + "/Stages/" + m_strDefualtFileName);
    }

    protected override void InitData()
    {
        // There is no fixed slot count, because the saved list length follows the map: one entry
        // plus six per item.
        SETTING_DATA_MAX_VARIABLE = 0;
    }

    //读取关卡文件，不需要读取了，直接读取文件数据
    protected override ArrayList ReadBinaryFile(string FileName)
    {
        return base.ReadBinaryFile(FileName);
    }

    protected override ArrayList ReadFile(string Path, string name)
    {
        return base.ReadFile(Path, name);
    }

    //写入
    public override void WriteFile()
    {
        m_bIsReadEnd = true;
        Debuger.AddLog("WriteFile : " + m_strDefualtFileName);
        Debug.Log("WriteFile : " + m_strDefualtFileName);
        base.WriteFile();
    }

    protected override bool DataToString()
    {
        //clear before write
        m_lstFileData.Clear();
        // Two items give 1 + 2 * 6 = 13 entries. Floats use the invariant culture, so the decimal
        // point is always '.', which matches the parse calls.
        int nCount = MapManager.m_lstItemData.Count;
        m_lstFileData.Add(nCount);
        for (int i = 0; i < MapManager.m_lstItemData.Count; i++)
        {
            m_lstFileData.Add(MapManager.m_lstItemData[i].nID);
            m_lstFileData.Add(MapManager.m_lstItemData[i].vPos.x.ToString(CultureInfo.InvariantCulture));
            m_lstFileData.Add(MapManager.m_lstItemData[i].vPos.y.ToString(CultureInfo.InvariantCulture));
            m_lstFileData.Add(MapManager.m_lstItemData[i].fRot.ToString(CultureInfo.InvariantCulture));
            m_lstFileData.Add(MapManager.m_lstItemData[i].vScale.x.ToString(CultureInfo.InvariantCulture));
            m_lstFileData.Add(MapManager.m_lstItemData[i].vScale.y.ToString(CultureInfo.InvariantCulture));       
        }
        return true;
    }

    //读取文件数据
    protected override void StringToData()
    {
        if (m_lstFileData.Count > 0)
        {
            s_bExitScenceFile = true;
            // Entry 0 is the item count; nIndex then advances six entries per item.
            int nItemCount = int.Parse(m_lstFileData[0].ToString());
            int nIndex = 1;
            for (int i = 0; i < nItemCount; i++)
            {
                MapManager.ItemData_T tagItemData = new MapManager.ItemData_T(0, new Vector2(0.0f, 0.0f), 0.0f,new Vector2(1.0f,1.0f));
                tagItemData.nID = int.Parse(m_lstFileData[nIndex].ToString());
                nIndex++;
                tagItemData.vPos.x = float.Parse(m_lstFileData[nIndex].ToString(), CultureInfo.InvariantCulture);
                nIndex++;
                tagItemData.vPos.y = float.Parse(m_lstFileData[nIndex].ToString(), CultureInfo.InvariantCulture);
                nIndex++;
                tagItemData.fRot = float.Parse(m_lstFileData[nIndex].ToString(), CultureInfo.InvariantCulture);
                nIndex++;
                tagItemData.vScale.x = float.Parse(m_lstFileData[nIndex].ToString(), CultureInfo.InvariantCulture);
                nIndex++;
                tagItemData.vScale.y = float.Parse(m_lstFileData[nIndex].ToString(), CultureInfo.InvariantCulture);
                nIndex++;
                // Appends to the shared map list, so entries already in it are kept alongside the
                // loaded ones.
                MapManager.m_lstItemData.Add(tagItemData);
            }
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            // Saves the current map to the file name last set by LoadFile or SetFileName.
            WriteFile();
        }
    }

    //从TextAsset读取文件
    public void TextAssetRead()
    {
        // Stage IDs start at 1, so stage n reads asset n - 1. A trailing '\r' from CRLF line
        // endings is whitespace that the int and float parse calls accept.
        string[] strLines = m_clsFileData[nCurStage - 1].text.Split('\n');
        int nItemCount = int.Parse(strLines[0]);
        int nIndex = 1;
        for (int i = 0; i < nItemCount; i++)
        {
            MapManager.ItemData_T tagItemData = new MapManager.ItemData_T(0, new Vector2(0.0f, 0.0f), 0.0f, new Vector2(1.0f, 1.0f));
            tagItemData.nID = int.Parse(strLines[nIndex]);
            nIndex++;
            tagItemData.vPos.x = float.Parse(strLines[nIndex], CultureInfo.InvariantCulture);
            nIndex++;
            tagItemData.vPos.y = float.Parse(strLines[nIndex], CultureInfo.InvariantCulture);
            nIndex++;
            tagItemData.fRot = float.Parse(strLines[nIndex], CultureInfo.InvariantCulture);
            nIndex++;
            tagItemData.vScale.x = float.Parse(strLines[nIndex], CultureInfo.InvariantCulture);
            nIndex++;
            tagItemData.vScale.y = float.Parse(strLines[nIndex], CultureInfo.InvariantCulture);
            nIndex++;
            MapManager.m_lstItemData.Add(tagItemData);
        }
       
    }
}
