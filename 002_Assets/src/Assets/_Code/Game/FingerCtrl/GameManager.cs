/*
 * Sets up a level at startup and switches between the editor and play modes. Awake loads the scene
 * recorder. With a saved scene it only restores the end item type; otherwise it places a random
 * start item and end item on opposite sides. SetGameModel stores the mode in a static field read
 * through GetCurModel, toggles the FingerEvent editor and the bounding box, and tells each child
 * ItemCtrlBase whether to play. ClearAllItem removes a range of placed item types through
 * FingerEvent.DeletItem.
 */
using System;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Start and end items are placed at plus or minus this x, one on each side.
    /// </summary>
    const float Born_PosX = 4.9f;
    const float Min_Begin_PosY = -1.0f;
    const float Max_Begin_PosY = 2.0f;

    const float Min_End_PosY = -1.55f;
    const float Max_End_PosY = 1.0f;
    public enum Game_Type
    {
        NULL,
        GameBegin,
        Editor,
        Game,
        WaitingGameOver,
        GameOver,
    }
    public ItemCtrlBase[] m_lstBeginItemList;
    public ItemCtrlBase[] m_lstEndItemList;
    ItemCtrlBase[] m_clsItemCtrlList;
    FingerEvent m_clsEditorManager;
    /// <summary>
    /// Static, so GetCurModel can read it from anywhere. It starts at NULL, so the first call with
    /// any other mode goes ahead.
    /// </summary>
    private static GameManager.Game_Type m_eType = Game_Type.NULL;
    static ItemCtrlBase.ItemType s_CurGameEndType;//当前EndType类型
    public static ItemCtrlBase. ItemType  GetGameEndType()
    {
        return s_CurGameEndType;
    }
    GameObject m_clsBBox;
    ScenceRecorder m_clsScenceRecorder;
    void Awake()
    {
        m_clsEditorManager = GetComponent<FingerEvent>();
        m_clsScenceRecorder = GetComponent<ScenceRecorder>();
        m_clsBBox = GameObject.Find("Root2D/DrawRoot/BB_box");

      m_clsScenceRecorder.Init("m_clsScenceRecorder", true);
      m_clsScenceRecorder.ReadFile();
        //根据存储文件是否存在判断来创建随机图，左右结束点创建以及什么类型创建结束点；
        if (ScenceRecorder.IsExitScenceFile())
        {
            ReCreateGame();
        }
        else
        {
            RandomCreateGame();
        }
       
        
		
        SetGameModel(Game_Type.GameBegin);
	}

    void Update()
    {
    
    }
    static public Game_Type GetCurModel()
    {
        return m_eType;
    }

    //这里传入当前要改变的状态来进行参数传递
    public void SetGameModel(Game_Type eType)
    {
        // A call with the current mode does nothing, and that includes the save in GameOver.
        if (m_eType == eType)
            return;
        bool bPlay = false;
        switch (eType)
        {
            case Game_Type.GameBegin:
                {
 
                }
                break;
            case Game_Type.Editor:
                {
                    bPlay = false;
                }
                break;
            case Game_Type.Game:
                {
                    
                 
                    bPlay = true;
                }
                break;
            case Game_Type.GameOver:
                {
                    m_clsScenceRecorder.WriteFile();
                }
                break;
            default:
                break;


        }
        m_eType = eType;
        // Only Editor and Game change the scene. Editor enables editing and stops the items; Game
        // disables editing, hides the box and starts the items.
        if (m_eType == Game_Type.Editor || m_eType == Game_Type.Game)
        {
            m_clsEditorManager.ActiveEditor(!bPlay);
            m_clsEditorManager.enabled = !bPlay;
            m_clsBBox.SetActive(!bPlay);
            // Queried again at each switch, so items added or deleted in the editor are included.
            m_clsItemCtrlList = GetComponentsInChildren<ItemCtrlBase>();

            for(int i=0;i<m_clsItemCtrlList.Length;i++)
            {
                m_clsItemCtrlList[i].Play(bPlay);
            }
          
        }

    }
    void RandomCreateGame()
    {
        // Returns 0 or 1 because the int upper bound is exclusive. A 1 puts the start item on the
        // left and the end item on the right.
        int nRandomBool = UnityEngine.Random.Range(0, 2);
        if (nRandomBool == 1)
        {
            CreateBeginItem(-Born_PosX);
            CreateEndItem(Born_PosX);
        }
        else
        {
            CreateBeginItem(Born_PosX);
            CreateEndItem(-Born_PosX);

        }
    }
    void ReCreateGame()
    {
        //结束物体的类型用存档之前游戏的结束物体类型来确定
        //从存档中读取结束物体的类型，赋值给结束物体
        s_CurGameEndType =m_clsScenceRecorder.GetEndItemType();
    }
    Transform CreateBeginItem(float PosX)
    {
        int randomInt = UnityEngine.Random.Range(0, m_lstBeginItemList.Length);
        float fRange = UnityEngine.Random.Range(Min_Begin_PosY, Max_Begin_PosY);
        Vector3 vPos = new Vector3(PosX, fRange, 0);

        ItemCtrlBase clsItemCtrlBase = Instantiate(m_lstBeginItemList[randomInt], vPos,Quaternion.Euler(new Vector3(0,0,0)));
        clsItemCtrlBase.transform.parent = transform;
        // Instantiate took vPos as a world position, so it is set again as local after parenting.
        clsItemCtrlBase.transform.localPosition = vPos;
        //匹配府工厂创建出来的物体大小
        float fScale = 0.5f;
        clsItemCtrlBase.transform.localScale = new Vector3(fScale, fScale, fScale);
        return clsItemCtrlBase.transform;
    }
    Transform CreateEndItem(float PosX)
    {
        int randomInt = UnityEngine.Random.Range(0, m_lstEndItemList.Length);
        float fRange = UnityEngine.Random.Range(Min_End_PosY, Max_End_PosY);
        Vector3 vPos = new Vector3(PosX, fRange, 0);

        // Keeps the end prefab's own rotation, unlike the start item.
        ItemCtrlBase clsItemCtrlBase = Instantiate(m_lstEndItemList[randomInt], vPos, m_lstEndItemList[randomInt].transform.rotation);

        clsItemCtrlBase.transform.parent = transform;
        clsItemCtrlBase.transform.localPosition = vPos;
        float fScale = 0.5f;
        clsItemCtrlBase.transform.localScale = new Vector3(fScale, fScale, fScale);
        // Stored statically for GetGameEndType.
        s_CurGameEndType = clsItemCtrlBase.GetComponent<ItemCtrlBase>().GetItemCreateType();
        Debuger.AddLog("End PosY:" + fRange + " localPos:"+ clsItemCtrlBase.transform.localPosition);
        return clsItemCtrlBase.transform;
    }
    public void ClearAllItem()
    {

        m_clsItemCtrlList = GetComponentsInChildren<ItemCtrlBase>();
        for (int i = 0; i< m_clsItemCtrlList.Length; i++)
        {

            // && binds tighter than ||, so this selects items whose type lies strictly between
            // AI_Ball_Bule and AI_Ball_Red in enum order, plus AIConveyor_Anticlockwise.
            if(m_clsItemCtrlList[i].m_clsItemCreatType>ItemCtrlBase.ItemType.AI_Ball_Bule && m_clsItemCtrlList[i].m_clsItemCreatType<ItemCtrlBase.ItemType.AI_Ball_Red || m_clsItemCtrlList[i].m_clsItemCreatType == ItemCtrlBase.ItemType.AIConveyor_Anticlockwise)
            {
                // An item held by the rotate arrow is detached from it before deletion.
                if (m_clsItemCtrlList[i].transform.parent.name.Equals("AIRotateArrow"))
                {
                    m_clsItemCtrlList[i].transform.parent.gameObject.GetComponent<RotateArrowCtrl>().SetTarget(null);
                }
                m_clsEditorManager.DeletItem(m_clsItemCtrlList[i].transform);
            }
      
           
        }
       
        
    }


}
