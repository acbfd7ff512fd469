/*
 * Saves and restores the edited level layout through the BaseDataFile hooks. It flattens the items
 * under this object into one list of values and rebuilds items from that list. DataToString writes
 * a header of item count, game mode and scroll time, followed by nine values per item.
 * StringToData reads the same layout back in the same order and instantiates items from
 * m_lstItemListTemplate by type index. The static s_bExitScenceFile flag records whether the last
 * load gave a usable layout.
 */
using UnityEngine;
using System.Collections;


public class ScenceRecorder : BaseDataFile
{
    public struct ItemData
    {
        //Type
        public int nType;

        //GameObject Name .
        public string strItemName;

        //Tag Name
        public string strTagName;

        //Position
        public Vector3 vPos;

        //RightQ
        public Vector3 vRot;

        public ItemData(int nItemType )
        {
            nType = nItemType;

            strItemName = string.Empty;
    
            strTagName = string.Empty;
    
            vPos = Vector3.zero;
    
            vRot = Vector3.zero;
        }
    }

    struct Head
    {
        //总时间.
        public int GameTime;
        public int nAllItemCount;
        
    }

    //需要预制一个
    public ItemCtrlBase[] m_lstItemListTemplate;
    /// <summary>
    /// Static, so every call to GetUseItemList refills and returns this same object; a caller
    /// keeping it sees the counts replaced on the next call.
    /// </summary>
    private static ItemCountList m_lstUsedItemList = new ItemCountList();
    
    private Head m_clsHead;
    
    private ItemCtrlBase[] m_clsListItem;

    private GameManager m_clsGameManager;
    
    private ItemCtrlBase.ItemType m_CurGameEndType;
    private GameManager.Game_Type m_eGameType;
    private GameMenu m_clsGameMenu;
    private ArrayList m_lstItemData = new ArrayList();

    /// <summary>
    /// True after StringToData has read a non-empty list in which no item position had x near zero;
    /// false otherwise.
    /// </summary>
    private static bool s_bExitScenceFile = false;
    public static bool IsExitScenceFile()
    {
        return s_bExitScenceFile;
    }

    void Awake()
    {
        // Registers this instance as the global recorder so other scripts reach it through
        // GlobalClass.
        GlobalClass.m_clsScenceRecorder = this;
    }
    
    protected override void InitData()
    {
        //初始化文件的文件名.
        m_clsGameManager = GetComponent<GameManager>();
		
		m_clsGameMenu = GameObject.Find("UI Root/Camera/Anchor/GameMenu").GetComponent<GameMenu>();
        m_strDefualtFileName = "GameEditItem.txt";
        // With the maximum set to 0, the placeholder loop below adds no entries and the header
        // count starts at 0.
        SETTING_DATA_MAX_VARIABLE = 0;
        m_clsHead.nAllItemCount = SETTING_DATA_MAX_VARIABLE;
        ItemData Tmp = new ItemData(1);
        for (int i = 0; i < SETTING_DATA_MAX_VARIABLE; i++)
        {
            Tmp.strItemName = "AICoin" + i;
            m_lstItemData.Add(Tmp);
        }
    }

    //读取.
    protected override ArrayList ReadBinaryFile( string FileName )
    {
        return base.ReadBinaryFile( FileName );
    }
    
    //读取.
    protected override ArrayList ReadFile(string Path, string name)
    {
        return base.ReadFile(Path, name);
    }

    //写入.
    public override void WriteFile()
    {
        m_bIsReadEnd = true;
        base.WriteFile();
    }

    /// <summary>
    /// Clears the previous counts, then adds 1 per non-obstacle child at the index of its creation
    /// type.
    /// </summary>
    public ItemCountList GetUseItemList()
    {
		m_lstUsedItemList.DataClear();
        m_clsListItem = this.gameObject.GetComponentsInChildren<ItemCtrlBase>();
        for(int i=0;i<m_clsListItem.Length;i++)
        {
            if(m_clsListItem[i].m_clsItemType == ItemCtrlBase.ItemGameType.Obstacle)
            {
                continue;
            }
            int nIndex = (int)m_clsListItem[i].m_clsItemCreatType;
            m_lstUsedItemList.AddData(nIndex,1);
        }

        return m_lstUsedItemList;
    }

    protected override bool DataToString()
    {
        m_clsListItem = System.Array.FindAll(this.gameObject.GetComponentsInChildren<ItemCtrlBase>(), i => i.m_clsItemType != ItemCtrlBase.ItemGameType.Obstacle);

        m_lstFileData.Clear();
        GameManager.Game_Type eModel = GameManager.GetCurModel();
        // Only these four modes produce data; in any other mode the method returns true with
        // m_lstFileData left empty.
        if (eModel == GameManager.Game_Type.GameBegin ||
            eModel == GameManager.Game_Type.Editor ||
            eModel == GameManager.Game_Type.Game ||
            eModel == GameManager.Game_Type.WaitingGameOver)
        {
            //物体数目
            if (eModel == GameManager.Game_Type.GameBegin ||
                eModel == GameManager.Game_Type.Editor)
            {
                m_lstFileData.Add(m_clsListItem.Length - 1);
            }
            else
            {
                m_lstFileData.Add(m_clsListItem.Length);
            }
            //模式
		    m_lstFileData.Add((int)eModel);
            //游戏滚动时间长度
            m_lstFileData.Add(m_clsGameMenu.GetGameTime());
        }
        else
        {
            return true;
        }

        // Each saved item adds nine entries: creation type, name, tag, position x, y, z and
        // rotation x, y, z. For example, Game mode with two saved items gives 3 header entries
        // plus 18, a list of 21.
        for (int i = 0; i < m_clsListItem.Length; i++)
        {
            if(m_clsListItem[i].m_clsItemType == ItemCtrlBase.ItemGameType.Obstacle || m_clsListItem[i].m_clsItemType == ItemCtrlBase.ItemGameType.RotateArrow)
            {
                continue;
            }
            //物体类型
            m_lstFileData.Add((int)(m_clsListItem[i].m_clsItemCreatType));
            //物体名字
            m_lstFileData.Add(m_clsListItem[i].gameObject.name);
            //物体Tag
            m_lstFileData.Add(m_clsListItem[i].tag);
            //物体位置
            Vector3 vPos = m_clsListItem[i].GetEditPosition()+m_clsListItem[i].transform.parent.transform.localPosition;
            m_lstFileData.Add(vPos.x);
            m_lstFileData.Add(vPos.y);
            m_lstFileData.Add(vPos.z);
            //物体旋转
            Vector3 vRot = m_clsListItem[i].GetEditRotation() + m_clsListItem[i].transform.parent.transform.localEulerAngles;
            m_lstFileData.Add(vRot.x);
            m_lstFileData.Add(vRot.y);
            m_lstFileData.Add(vRot.z);
        }
        return true;
    }

    public ItemCtrlBase.ItemType GetEndItemType()
    {
        return m_CurGameEndType;
    }
    
    protected override void StringToData()
    {
        bool bItemNull = false;
        if (m_lstFileData.Count > 0)
        {
            s_bExitScenceFile = true;
            int nIndex = 0;

            // Entries go through ToString before parsing, so a value that is not a number at this
            // position makes Parse throw.
            int nItemCount = int.Parse(m_lstFileData[nIndex].ToString());
            nIndex = 1;

            //游戏的模式
            m_eGameType = (GameManager.Game_Type)(int.Parse(m_lstFileData[nIndex].ToString()));
            Debug.Log(m_eGameType);
            nIndex += 1;

            //游戏结束滚动文字的长度
            float fGameTime = float.Parse(m_lstFileData[nIndex].ToString());
            nIndex += 1;
            m_clsGameMenu.SetGameTime(fGameTime);

            // Reads nItemCount records of nine entries each, so the list must hold at least 3 + 9
            // * nItemCount entries or indexing throws.
            for (int i = 0; i < nItemCount; i++)
            {
                //物体类型
                ItemCtrlBase.ItemType eType = (ItemCtrlBase.ItemType)(int.Parse(m_lstFileData[nIndex].ToString()));
                nIndex += 1;
                //物体名字
                string strName = m_lstFileData[nIndex].ToString();
                nIndex += 1;
                //物体Tag
                string strTagName = m_lstFileData[nIndex].ToString();
                nIndex += 1;
                //物体位置
                Vector3 vPos = Vector3.zero;
                vPos.x = float.Parse(m_lstFileData[nIndex].ToString());
                nIndex += 1;
                vPos.y = float.Parse(m_lstFileData[nIndex].ToString());
                nIndex += 1;
                vPos.z = float.Parse(m_lstFileData[nIndex].ToString());
                nIndex += 1;
                //物体旋转
                Vector3 vRot = Vector3.zero;
                vRot.x = float.Parse(m_lstFileData[nIndex].ToString());
                nIndex += 1;
                vRot.y = float.Parse(m_lstFileData[nIndex].ToString());
                nIndex += 1;
                vRot.z = float.Parse(m_lstFileData[nIndex].ToString());
                nIndex += 1;
                // An x position within 0.000001 of zero marks the record as empty. Because
                // bItemNull is never reset, this record and every later one are still read but not
                // created, and the layout is flagged unusable.
                if (vPos.x > -0.000001f && vPos.x < 0.000001f)
                {
                    bItemNull = true;
                    s_bExitScenceFile = false;
                }

                if (!bItemNull)
                {
                    // The type value indexes m_lstItemListTemplate directly, so it must be within
                    // that array's range.
                    ItemCtrlBase clsItem = CreateItemWithType((int)eType, vPos, vRot);
                    clsItem.gameObject.name = strName;
                    if(clsItem.m_clsItemType ==ItemCtrlBase.ItemGameType.EndPoint)
                    {
                        // The last EndPoint item created decides the type returned by
                        // GetEndItemType.
                        m_CurGameEndType = clsItem.m_clsItemCreatType;
                    }
                }
            }
        }
        else
        {
            s_bExitScenceFile = false;
        }
    }
    
    private ItemCtrlBase CreateItemWithType( int eItemType ,Vector3 pos, Vector3 rotation )
    {
        // Depth is always flattened to 0, and this flattened position is also what SetEditPosition
        // receives.
        pos.z = 0;
        ItemCtrlBase Tmp = Instantiate(m_lstItemListTemplate[eItemType], pos, Quaternion.Euler(rotation));
        float scale = Tmp.transform.localScale.x;
        // Assigning parent keeps the world position and rotation given to Instantiate; the
        // template's x scale is then applied to all three axes.
        Tmp.transform.parent = this.transform;
        Tmp.transform.localScale = new Vector3(scale, scale, scale);
        Tmp.Init();
        Tmp.SetEditPosition( pos );
        Tmp.SetEditRotation( rotation );
        return Tmp;
    }

	// Update is called once per frame
	void Update ()
    {
	}

}
