/*
 * Base behaviour for placeable puzzle items: it switches each item between a frozen edit state and
 * a simulated play state, and checks placement while the item is dragged. Start runs Init once,
 * then OnStart, then Play(false). Play forwards only changes to the virtual ActiveItem, which
 * subclasses extend after calling the base version. While dragging, SetMove tints the item, and
 * the trigger callbacks ask IsCanEnter whether an overlap is allowed, which sets the flag read
 * through IsCanRelease.
 */
using LitJson;
using UnityEngine;

public class ItemCtrlBase : MonoBehaviour {
    public Transform m_clsItemIconTmp;
    public enum ItemGameType
    {
        RotateArrow,
        Normal,
        Player,
        EndPoint,
        BG_Button,
        Normal_Paper,
        Obstacle,
    }

    /// <summary>
    /// Gameplay role read by other items: the end point reacts only to Player, and the paper board
    /// switches itself between Normal and Normal_Paper.
    /// </summary>
    public ItemGameType m_clsItemType = ItemGameType.Normal;

    public enum ItemType
    {
        /// <summary>
        /// 蓝色球
        /// </summary>
        AI_Ball_Bule = 0,
        /// <summary>
        /// 板子
        /// </summary>
        AI_Batten = 1,
        /// <summary>
        /// 多米诺1
        /// </summary>
        AI_Dominoes_1 = 2,
        /// <summary>
        /// 多米诺2
        /// </summary>
        AI_Dominoes_2 = 3,
        /// <summary>
        /// 多米诺3
        /// </summary>
        AI_Dominoes_3 = 4,
        /// <summary>
        /// 电梯
        /// </summary>
        AI_Elevator = 5,
        /// <summary>
        /// 铁板
        /// </summary>
        AI_IronPlate = 6,
        /// <summary>
        /// 纸板
        /// </summary>
        AI_PaperBoard = 7,
        /// <summary>
        /// 平衡器
        /// </summary>
        AIBalance = 8,
        /// <summary>
        /// 气球
        /// </summary>
        AIBalloon = 9,
        /// <summary>
        /// 篮筐
        /// </summary>
        AIBasket = 10,
        /// <summary>
        /// 玻璃
        /// </summary>
        AIBottle = 11,
        /// <summary>
        /// 容器
        /// </summary>
        AICanister = 12,
        /// <summary>
        /// 传送带
        /// </summary>
        AIConveyor = 13,
        /// <summary>
        /// 逆时针齿轮
        /// </summary>
        AIGears_Anticlockwise = 14,
        /// <summary>
        /// 顺时针齿轮
        /// </summary>
        AIGears_Clockwise = 15,
        /// <summary>
        /// 滚轮
        /// </summary>
        AIGroove = 16,
        /// <summary>
        /// 图钉
        /// </summary>
        AIPushpin = 17,
        /// <summary>
        /// 翘翘板
        /// </summary>
        AISeesaw = 18,
        /// <summary>
        /// 秋千
        /// </summary>
        AISwing = 19,
        /// <summary>
        /// 锥形管
        /// </summary>
        AITaper = 20,
        /// <summary>
        /// 水轮
        /// </summary>
        AIWaterWheel = 21,
        /// <summary>
        /// 石头
        /// </summary>
        AIWeight = 22,
        /// <summary>
        /// 弹弓
        /// </summary>
        AS_Slingshot = 23,
        /// <summary>
        /// 碗
        /// </summary>
        ASBowl = 24,

        /// <summary>
        /// 红色球
        /// </summary>
        AI_Ball_Red = 25,
        /// <summary>
        /// 终点的挡板
        /// </summary>
        AI_End_Item_Hole = 26,
        /// <summary>
        /// 红色带小球滚轮
        /// </summary>
        AI_HappyBall_Red = 27,
        /// <summary>
        /// 红色 平衡器
        /// </summary>
        AIBalance_Red = 28,
        /// <summary>
        /// 红色 气球
        /// </summary>
        AIBalloon_Red = 29,
        /// <summary>
        /// 红色 篮筐
        /// </summary>
        AIBasket_Red = 30,
        /// <summary>
        /// 红色 火柴
        /// </summary>
        AIMatch_Red = 31,
        /// <summary>
        /// 红色 跷跷板
        /// </summary>
        AISwing_Red = 32,
        /// <summary>
        /// 红色 碗
        /// </summary>
        ASBowl_Red = 33,
        /// <summary>
        /// 逆时针 传送带
        /// </summary>
        AIConveyor_Anticlockwise = 34,

        //辅助道具
        /// <summary>
        /// 旋转箭头
        /// </summary>
        RotateArrow = 35,

    }
    public ItemType m_clsItemCreatType;
    /// <summary>
    /// True while simulating. It starts true so that the Play(false) in Start is not skipped by the
    /// no-change check in Play.
    /// </summary>
    protected bool m_bPlay = true;

    /// <summary>
    /// True while dragged; only then do the trigger callbacks change the tint and the release flag.
    /// </summary>
    protected bool m_bMove;

    /// <summary>
    /// 是否可以别抓起调整
    /// </summary>
    private bool m_bCanRelease = true;

    protected Rigidbody2D m_clsRigidbody2D;
    protected Collider2D m_clsCollider2D;

    protected SpriteRenderer m_clsSpriteRenderer;
    private int m_nOldOrder;

    /// <summary>
    /// Makes Init run once even when it is called both by other code and from Start.
    /// </summary>
    private bool m_bInit;

    protected int Nomal_Order;
    protected int Move_Order = 10;
    /// <summary>
    /// While dragging, Edit_Order is added to the current sorting order, so an order of 3 becomes
    /// 23 and returns to 3 afterwards.
    /// </summary>
    protected int Edit_Order = 20;

    protected float m_fAlpha = 0.6f;

    //编辑器参数
    protected Vector3 m_vBronPos;
    protected Vector3 m_vBronRot;

    /// <summary>
    /// Shared by all items: when true, ActiveItem(false) moves each item back to its recorded pose.
    /// </summary>
    public static bool m_sIsPlayGameOnce = false;

    /// <summary>
    /// In Editor mode the stored position is first refreshed from the live transform. In other
    /// modes it returns the value last recorded by ActiveItem(true) or SetEditPosition.
    /// </summary>
    public Vector3 GetEditPosition()
    {
        if(GameManager.GetCurModel() == GameManager.Game_Type.Editor)
        {
            m_vBronPos = m_clsRigidbody2D.transform.localPosition;
        }
        return m_vBronPos;
    }

    public void SetEditPosition(Vector3 vPos)
    {
        m_vBronPos = vPos;
    }

    public Vector3 GetEditRotation()
    {
        if (GameManager.GetCurModel() == GameManager.Game_Type.Editor)
        {
            m_vBronRot = m_clsRigidbody2D.transform.localEulerAngles;
        }
        return m_vBronRot;
    }

    public void SetEditRotation(Vector3 vRot)
    {
        m_vBronRot = vRot;
    }

    public ItemType GetItemCreateType()
    {
        return m_clsItemCreatType;
    }

    #region 初始化
    /// <summary>
    /// Caches the rigidbody, collider and sprite renderer before OnInit, so overrides that call
    /// ActiveItem during OnInit can rely on them.
    /// </summary>
    public void Init()
    {
        if (m_bInit) return;
        m_bInit = true;
        m_clsRigidbody2D = GetComponent<Rigidbody2D>();
        m_clsCollider2D = GetComponent<Collider2D>();
        m_clsSpriteRenderer = GetComponent<SpriteRenderer>();
        OnInit();
    }
    private void Start()
    {
        Init();
        OnStart();
        Play(false);
    }
    protected virtual void OnStart() { }
    protected virtual void OnInit() { }

    #endregion

    //获取图标
    public Transform GetIcoinEntity()
    {
        return m_clsItemIconTmp;
    }

    #region 状态切换

    /// <summary>
    /// 构造运动切换
    /// </summary>
    /// <param name="bPlay"></param>
    /// <returns></returns>
    public bool Play(bool bPlay)
    {
        // A call with the state already set does nothing, so ActiveItem never runs twice in a row
        // with the same value.
        if (m_bPlay == bPlay) return m_bPlay;
        m_bPlay = bPlay;

        ActiveItem(m_bPlay);

        return m_bPlay;
    }

    /// <summary>
    /// 是否移动材质框
    /// </summary>
    /// <param name="bMove"></param>
    /// <returns></returns> 
    public virtual bool SetMove(bool bMove)
    {
        // Starting a drag makes the collider a trigger, so overlaps are reported instead of
        // pushing. It also tints the item green and raises its sorting order, and ending the drag
        // undoes all three. Same-value calls are ignored, which keeps the saved order from being
        // overwritten with the raised one.
        if (m_bMove == bMove) return m_bMove;
        m_bMove = bMove;
        if (m_bMove)
        {
            m_clsCollider2D.isTrigger = true;//启动碰撞检测
            m_clsSpriteRenderer.color = new Color(Color.green.r, Color.green.g, Color.green.b, m_fAlpha);
            m_nOldOrder = m_clsSpriteRenderer.sortingOrder;
            m_clsSpriteRenderer.sortingOrder = Edit_Order + m_nOldOrder;
        }
        else
        {
            m_clsCollider2D.isTrigger = false;
            m_clsSpriteRenderer.color = Color.white;
            m_clsSpriteRenderer.sortingOrder = m_nOldOrder;
        }
        return m_bMove;
    }

    /// <summary>
    /// 是否可以被放置
    /// </summary>
    /// <returns></returns>
    public virtual bool IsCanRelease()
    {
        return m_bCanRelease;
    }
    public void SetCanRelease(bool bRelease)
    {
        m_bCanRelease = bRelease;
        Debug.Log("SetCanRelease:" + m_bCanRelease);
    }

    /// <summary>
    /// Sets the shared restore flag, which takes effect the next time an item's ActiveItem(false)
    /// runs.
    /// </summary>
    public static void PlayGame(bool bPlay)
    {
        m_sIsPlayGameOnce = bPlay;
    }
    #endregion

    #region 碰撞检测

    /// <summary>
    /// Velocities are cleared on both switches so no motion carries over. Starting play turns on
    /// gravity, makes the collider solid and records the pose. Stopping play removes gravity, makes
    /// the collider a trigger, and restores the pose only when the shared flag is set.
    /// </summary>
    protected virtual void ActiveItem(bool bActive)
    {
        m_clsRigidbody2D.velocity = Vector2.zero;
        m_clsRigidbody2D.angularVelocity = 0;
        if (bActive)
        {
            m_clsRigidbody2D.gravityScale = 1;
            GetComponent<Collider2D>().isTrigger = false;
            m_vBronPos = m_clsRigidbody2D.transform.localPosition;
            m_vBronRot = m_clsRigidbody2D.transform.localEulerAngles;
            Debug.Log("m_clsRigidbody2D.transform.localPosition:" + m_clsRigidbody2D.transform.localPosition);
        }
        else
        {
            GetComponent<Rigidbody2D>().gravityScale = 0;
            GetComponent<Collider2D>().isTrigger = true;

            if(m_sIsPlayGameOnce)
            {
                m_clsRigidbody2D.transform.localPosition = m_vBronPos;
                m_clsRigidbody2D.transform.localEulerAngles = m_vBronRot;
            }
        }
    }

    /// <summary>
    /// The default rejects every overlap, so dragging a base item over anything turns it red and
    /// blocks release.
    /// </summary>
    protected virtual bool IsCanEnter(Collider2D collision)
    {
        return false;
    }
    protected virtual bool IsCanExit(Collider2D collision)
    {
        return true;
    }

    /// <summary>
    /// IsCanEnter runs before the m_bMove check, so side effects in overrides happen for every
    /// overlap. Only the tint and the release flag depend on dragging.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        bool bResult = IsCanEnter(collision);
        if (m_bMove)
        {
            if (!bResult)
            {
                m_clsSpriteRenderer.color = new Color(Color.red.r, Color.red.g, Color.red.b, m_fAlpha);
                SetCanRelease(false);
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        bool bResult = IsCanEnter(collision);
        if (m_bMove)
        {
            if (!bResult)
            {
                m_clsSpriteRenderer.color = new Color(Color.red.r, Color.red.g, Color.red.b, m_fAlpha);
                SetCanRelease(false);
            }
        }
    }

    /// <summary>
    /// Any collider leaving resets the tint to green and allows release again.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        bool bResult = IsCanExit(collision);
        if (m_bMove)
        {
            m_clsSpriteRenderer.color = new Color(Color.green.r, Color.green.g, Color.green.b, m_fAlpha);
            SetCanRelease(true);
        }
    }
    #endregion
    // Update is called once per frame
    void Update () {
        // In Editor mode, any item that picked up velocity is pushed back into its frozen state
        // through ActiveItem(false).
        if(GameManager.GetCurModel() == GameManager.Game_Type.Editor)
        {
            if (m_clsRigidbody2D.velocity != Vector2.zero)
                ActiveItem(false);
        }
    }
}
