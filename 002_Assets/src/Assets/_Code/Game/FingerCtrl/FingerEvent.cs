/*
 * Handles finger input for the level editor through FingerGestures events, which are subscribed in
 * OnEnable and removed in OnDisable. A finger down picks the topmost sprite under it, and
 * OnPickEntity chooses an EditState from the item's type. Drag events then move the item, turn it
 * around its position, or pan the whole map root. Finger up ends the edit by keeping, reverting or
 * deleting the item. Pinch events zoom the map root between scale 1 and 2, and the pan range is
 * recomputed from the scale. m_eEditState, m_clsPosEditor and m_bSelected carry an edit from one
 * callback to the next.
 */
using UnityEngine;
using UnityEngine.UI;


public class FingerEvent : MonoBehaviour
{
    /// <summary>
    /// An axis-aligned box stored as its left-bottom and right-top corners; it is used as the
    /// allowed range for the map root's position.
    /// </summary>
    public struct BBOX_T
    {
        public Vector2 vLeftBottom;
        public Vector2 vRightTop;
       public  BBOX_T(float Left, float Bottom, float Right, float Top)
        {
            vLeftBottom = new Vector2(Left, Bottom);
            vRightTop = new Vector2(Right, Top);
        }
    }
    const float Min_Map_Scale = 1.0f;
    const float Max_Map_Scale = 2.0f;
    /// <summary>
    /// Half-width and half-height the map may pan for each unit of scale above 1; see
    /// UpdateMapRange.
    /// </summary>
    const float RangeX = 5.68f;
    const float RangeY = 3.2f;
    public AudioSource m_AudioClip;
    public AudioSource m_CancelAudioClip;
    /// <summary>
    /// Static, so it is shared by all instances. CreateItem sets it and the next finger up clears
    /// it, which marks the held item as just created.
    /// </summary>
    public static bool m_bCreate = false;
    public enum EditState
    {
        Normal,
        Move,
        Rotate,
        MoveAll,
        ScaleAll,
    }
    Transform m_clsPosEditor;
    /// <summary>
    /// Offset from the finger's world point to the dragged object, captured at pick time so the
    /// object does not jump to the finger.
    /// </summary>
    Vector3 m_vDeltaPos;
    bool m_bSelected = false;
    public Transform[] m_clsTemplate;
    /// <summary>
    /// Compared with the finger-up position to tell a tap from a drag.
    /// </summary>
    private static Vector2 m_vMoustDownPos = Vector2.zero;
    /// <summary>
    /// Angle of the finger around the picked arrow at press time, in degrees from screen +X, as
    /// returned by CaculateAngle.
    /// </summary>
    private float m_fMousDownRot;
    /// <summary>
    /// After a press, only events from this finger index are handled, so a second finger cannot
    /// move the held item.
    /// </summary>
    private int m_nSingleMousEventIndex;
    private struct PosAndRotData
    {
        public Vector3 vPos;
        public Vector3 vRot;
    }

    Vector3 m_vOldRotation;
    ContainerFactory m_clsContainerFactory;
    RotateArrowCtrl m_clsRotateArrowCtrl;
    Transform m_clsRoot2D;
    ItemCtrlBase m_clsRoot2DButton;
    private float m_fOldScale;
    private float m_fDeltaScale = 0;
    private float m_fOldDistance = 0;
    BBOX_T m_MapScaleRange = new BBOX_T(-RangeX, -RangeY, RangeX, RangeY);
    GameMenu m_clsGameMenu;
    bool m_bIsCreateEntity = false;
    /// <summary>
    /// Pose before the edit, restored when an existing item is released where it cannot stay.
    /// </summary>
    PosAndRotData m_tagOldPosAndRot;
    EditState m_eEditState=EditState.Normal;
    //该方法激活开启UI
    public void ActiveEditor(bool bActive)
    {
        if(!bActive)
        {
            // Leaving the editor resets the zoom to 1, and that also recenters the map because the
            // pan range shrinks to a single point.
            ScaleMap(1);
        }
        m_clsRotateArrowCtrl.SetTarget(null);
        m_clsRotateArrowCtrl.gameObject.SetActive(bActive);
        m_clsRoot2DButton.gameObject.SetActive(bActive);
    }

    void OnEnable()
    {
        FingerGestures.OnFingerDown += OnFingerDown;
        FingerGestures.OnFingerUp += OnFingerUp;

        FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += OnFingerDragEnd;

        FingerGestures.OnFingerSwipe += OnFingerSwipe;
        FingerGestures.OnFingerTap += OnFingerTap;

        FingerGestures.OnFingerStationaryBegin += OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary += OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd += OnFingerStationaryEnd;

        FingerGestures.OnFingerLongPress += OnFingerLongPress;

        FingerGestures.OnPinchBegin += OnPinchBegin;
        FingerGestures.OnPinchMove += OnPinchMove;
        FingerGestures.OnPinchEnd += OnPinchEnd;

    

        // Objects are looked up by scene path each time the component is enabled, so these paths
        // must match the hierarchy.
        m_clsContainerFactory = GameObject.Find("UI Root/Camera/Anchor/GameMenu/ItemEditorPanle/ItemListContainer").GetComponent<ContainerFactory>();
        m_clsRotateArrowCtrl = transform.FindChild("AIRotateArrow").GetComponent<RotateArrowCtrl>();
        m_clsRoot2D = GameObject.Find("Root2D/DrawRoot").GetComponent<Transform>();
        m_clsRoot2DButton = GameObject.Find("Root2D/DrawRoot/CartoonShow_BG/AIScaleAndMoveBG").GetComponent<ItemCtrlBase>();
        m_clsGameMenu = GameObject.Find("UI Root/Camera/Anchor/GameMenu").GetComponent<GameMenu>();
        UpdateMapRange();
    }

    void OnDisable()
    {
        FingerGestures.OnFingerDown -= OnFingerDown;
        FingerGestures.OnFingerUp -= OnFingerUp;

        FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;

        FingerGestures.OnFingerSwipe -= OnFingerSwipe;
        FingerGestures.OnFingerTap -= OnFingerTap;

        FingerGestures.OnFingerStationaryBegin -= OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary -= OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd -= OnFingerStationaryEnd;

        FingerGestures.OnFingerLongPress -= OnFingerLongPress;

        FingerGestures.OnPinchBegin -= OnPinchBegin;
        FingerGestures.OnPinchMove -= OnPinchMove;
        FingerGestures.OnPinchEnd -= OnPinchEnd;
    }

	void OnFingerDown( int fingerIndex,  Vector2 fingerPos )
	{
        // Presses are ignored while another edit is running, such as a pinch in ScaleAll, or while
        // the pointer is over a UI object.
        if (m_eEditState != EditState.Normal)
            return;
        //当选中UI时
        if (UICamera.hoveredObject)
            return;

        m_nSingleMousEventIndex = fingerIndex;
        m_vMoustDownPos =fingerPos;
        Transform clsPosEditor = null;
        int nResult = -1;
        int nOrder = -100;
        // Among the colliders under the finger, the one whose SpriteRenderer has the highest
        // sortingOrder wins, and a tie keeps the first one found. For example, orders 2, 5, 5 pick
        // the second collider.
        Collider2D[] clsArry = Physics2D.OverlapPointAll(GetWorldPos(fingerPos));
        if(clsArry.Length>0)
        {
            for (int i=0;i< clsArry.Length;i++)
            {
                int nItemOrder = clsArry[i].GetComponent<SpriteRenderer>().sortingOrder;
                if (nItemOrder > nOrder)
                {
                    nOrder = nItemOrder;
                    nResult = i;
                }
            }
            clsPosEditor = clsArry[nResult].transform;
        }else{
            clsPosEditor =null;
        }

        // A null pick still goes through OnPickEntity, which detaches the rotate arrow.
        OnPickEntity(clsPosEditor, fingerPos, false); 

        
		
	}

    void OnFingerUp( int fingerIndex, Vector2 fingerPos, float timeHeldDown )
	{
        if (m_nSingleMousEventIndex != fingerIndex)
            return;

        m_bSelected = false;
        // A just-created item released with no movement since the last press counts as a cancelled
        // placement and is removed through DeletItem.
        if(m_bCreate)
        {
            m_bCreate = false;
            float fDistance = Vector2.Distance(fingerPos, m_vMoustDownPos);
            if (Mathf.Abs(fDistance) < 0.000001f)
            {
                if (DeletItem(m_clsPosEditor))
                {
                    m_clsPosEditor = null;
                    return;
                }
            
            }
     
        }
        if (m_clsPosEditor)
        {
            // Shows again the pan button that OnPickEntity hid.
            m_clsRoot2DButton.gameObject.SetActive(true);
            switch (m_eEditState)
            {
                case EditState.Normal:
                    break;
                case EditState.Move:
                    {
                        //控制器更换轴心.
                        float fDistance = Vector2.Distance(fingerPos, m_vMoustDownPos);
                        // A move shorter than 5 screen pixels counts as a tap, and a tap attaches
                        // the rotate arrow to the item.
                        if (Mathf.Abs(fDistance) <5.0f)
                        {
                            m_clsRotateArrowCtrl.SetTarget(m_clsPosEditor.GetComponent<ItemCtrlBase>());
                        }
                    }
                    break;
                case EditState.Rotate:
                    {
                        //控制器
                        m_clsRotateArrowCtrl.EndRotate();
                    }
                    break;
                  default:
                    break;
            }
          


              
        }
      

            
            
        if (m_clsPosEditor)
		{

            if(m_eEditState == EditState.Move)
            {
                if (UICamera.hoveredObject)
                {
                    Debug.Log("UICamera.hoveredObject:" + UICamera.hoveredObject.name);
                    // Dropping an item on the object tagged Container Box removes it from the map
                    // and gives its icon back to the list.
                    if(UICamera.hoveredObject.tag =="Container Box")
                    {
                        m_CancelAudioClip.Play();
                        Debug.Log("UICamera.hoveredObject:" + UICamera.hoveredObject.name);
                        // A false result means the held object was the rotate arrow and only its
                        // target was removed, so release handling goes on for the arrow.
                        if (DeletItem(m_clsPosEditor))
                        {
                            m_clsPosEditor = null;
                            return;
                        }
                    }
                }
            }
            ItemCtrlBase clsItemCtrlBase = m_clsPosEditor.GetComponent<ItemCtrlBase>();
            if(clsItemCtrlBase)
            {
                // If the item says it cannot be released here, a fresh item is deleted, and an
                // existing item goes back to the pose saved at pick time with the cancel sound.
                if (!clsItemCtrlBase.IsCanRelease())
                {

                    if (m_bIsCreateEntity)
                    {
                        if (DeletItem(m_clsPosEditor))
                        {
                            m_clsPosEditor = null;
                            return;
                        }
                    }
                    else
                    {
                        m_CancelAudioClip.Play();
                        m_clsPosEditor.position = m_tagOldPosAndRot.vPos;
                        m_clsPosEditor.localEulerAngles = m_tagOldPosAndRot.vRot;
                        Debug.Log("Reset:" + Time.time);
                    }
                }

            }
            // The placement sound plays only for an item created in this pick.
            if (m_bIsCreateEntity)
            {
                m_AudioClip.Play();
            }

            clsItemCtrlBase.SetMove(false);
			m_clsPosEditor=null;
		}
        // Returning to Normal lets the next OnFingerDown pick again; DeletItem also sets Normal on
        // the early-return paths.
        SetEditState(EditState.Normal);
	}

    void SetEditState(EditState eState)
    {
        m_eEditState = eState;
        Debuger.AddLog("SetEditState:"+m_eEditState);

    }
    //选中的控件的RotateArrow也要删除
    public bool DeletItem(Transform clsItem)
    {
        // Returns true only when clsItem itself was destroyed. A regular item gets its icon
        // recreated in the container and is then destroyed. For the rotate arrow, the arrow's
        // target is deleted instead, the arrow is detached and kept, and false is returned.
        ItemCtrlBase clsItemCtrlBase = clsItem.GetComponent<ItemCtrlBase>();

        // Resets the state first so that no drag keeps acting on the object about to be destroyed.
        SetEditState(EditState.Normal);
        if (clsItemCtrlBase.m_clsItemType != ItemCtrlBase.ItemGameType.RotateArrow)
        {
            m_clsContainerFactory.CreateIcon(clsItemCtrlBase.GetIcoinEntity());
            Destroy(clsItem.gameObject);

            return true;

        }
        else
        {
            clsItemCtrlBase = m_clsRotateArrowCtrl.GetTarget();
            m_clsContainerFactory.CreateIcon(clsItemCtrlBase.GetIcoinEntity());
            Destroy(clsItemCtrlBase.gameObject);
            m_clsRotateArrowCtrl.SetTarget(null);
        }
        return false;
    }
  
	void OnFingerDragBegin( int fingerIndex,  Vector2 fingerPos,  Vector2 startPos )
	{

	}
	
	void OnFingerDragEnd( int fingerIndex,  Vector2 fingerPos )
	{
	
       
	
	}
	
	void OnFingerDragMove( int fingerIndex,  Vector2 fingerPos,  Vector2 delta  )
	{
        if (m_nSingleMousEventIndex != fingerIndex)
            return;

        if (m_bSelected && m_clsPosEditor)
        {
            switch(m_eEditState)
            {
                
                case EditState.Normal:
                    break;
                case EditState.Move:
                    {
                        m_clsPosEditor.position = GetWorldPos(fingerPos) + m_vDeltaPos;

                    }
                    break;
                case EditState.Rotate:
                    {
                        // The new rotation is the press-time rotation plus how far the finger has
                        // swung around the item. For example, pressed at 30 degrees with z at 10,
                        // a finger now at 75 gives 75 - 30 = 45, so z becomes 55. Crossing +X
                        // jumps the angle by 360, which gives the same orientation.
                        float fDeltaRot = CaculateAngle(m_clsPosEditor, GetWorldPos(fingerPos)); 
                        Debug.Log("m_vOldRotation.z:"+ m_vOldRotation.z +"fDeltaRot:" + fDeltaRot);
                        fDeltaRot -= m_fMousDownRot;
                        m_clsPosEditor.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, m_vOldRotation.z + fDeltaRot));
                    }
                    break;
                case EditState.MoveAll:
                    {
                        // Pans the whole map root, clamped to the range allowed at the current
                        // zoom.
                        Vector3 MovePos = GetWorldPos(fingerPos) + m_vDeltaPos;
                        FixMapPostion(ref MovePos);
                        m_clsRoot2D.position = MovePos;
                    }
                    break;
             
                default:
                break;
           
                
            }
           

           

            

        }
	}
    
    void UpdateMapRange()
    {
        // The range grows linearly with zoom above 1. Scale 1 gives a zero box, so the map is held
        // at the origin. Scale 1.5 gives ±2.84 by ±1.6, and scale 2 gives ±5.68 by ±3.2.
        float fDeltaScale = m_clsRoot2D.localScale.x-1;
        m_MapScaleRange = new BBOX_T(-RangeX * fDeltaScale, -RangeY * fDeltaScale, RangeX *  fDeltaScale, RangeY *  fDeltaScale);
    }

    void FixMapPostion(ref Vector3 MovePos)
    {
        // Clamps x and y into m_MapScaleRange and leaves z as it is.
        if (MovePos.x > m_MapScaleRange.vRightTop.x)
        {
            MovePos.x = m_MapScaleRange.vRightTop.x;
        }
        else
         if (MovePos.x < m_MapScaleRange.vLeftBottom.x)
        {
            MovePos.x = m_MapScaleRange.vLeftBottom.x;
        }
        if (MovePos.y > m_MapScaleRange.vRightTop.y)
        {
            MovePos.y = m_MapScaleRange.vRightTop.y;
        }
        else
         if (MovePos.y < m_MapScaleRange.vLeftBottom.y)
        {
            MovePos.y = m_MapScaleRange.vLeftBottom.y;
        }
    }
    float CaculateAngle(Transform clsPosEditor, Vector3 Mouse3dPos)
    {

        // Returns the finger's direction around the item in degrees, measured counterclockwise
        // from +X over 0 to 360. Vector2.Angle gives only 0 to 180, so points below the item are
        // mirrored: a finger straight below gives 90, which becomes 270.
        Vector3 OldPos = clsPosEditor.position;
        // Any point to the right serves here; only the direction of v1 matters.
        OldPos.x += 10;
        Vector2 v1 = OldPos - clsPosEditor.position;
        Vector2 v2 = Mouse3dPos - clsPosEditor.position;

        float fDeltaRot = Vector2.Angle(v1, v2);
        if (Mouse3dPos.y - clsPosEditor.position.y < 0)
        {
            fDeltaRot = 360 - fDeltaRot;
        }

        return fDeltaRot;
    }
    void OnPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2)
    {
        Debuger.AddLog("OnPinchBegin fingerPos1;" + fingerPos1 +" fingerPos2:"+ fingerPos2);
        // ScaleAll also blocks OnFingerDown until OnPinchEnd sets Normal again.
        SetEditState(EditState.ScaleAll);
        m_fOldScale = m_clsRoot2D.transform.localScale.x;
        m_fDeltaScale = 0;
        m_fOldDistance = Vector2.Distance(fingerPos2, fingerPos1);
    }

    void OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
        Debuger.AddLog("OnPinchMove delta;" + delta);
        if (m_eEditState == EditState.ScaleAll)
        {
            // Deltas add up from the scale at pinch start, at 0.01 scale per unit. For example, a
            // start of 1.2 plus 30 accumulated gives 1.5 before clamping.
            m_fDeltaScale+= delta  ;
            float fNewMapScale = m_fOldScale + m_fDeltaScale*0.01f;
            ScaleMap(fNewMapScale);
        }

    }

    public void ScaleMap(float fMapScale)
    {
        if (fMapScale <= Min_Map_Scale)
            fMapScale = Min_Map_Scale;
        if (fMapScale >= Max_Map_Scale)
            fMapScale = Max_Map_Scale;

        if (m_clsRoot2D == null)
        {
            Debug.LogError("m_clsRoot2D == null");
        }
        Debug.Log("fMapScale:" + fMapScale);
        m_clsRoot2D.transform.localScale = new Vector3(fMapScale, fMapScale, fMapScale);
        // The range is recomputed and the position clamped again, so zooming out pulls the map
        // back inside the smaller bounds.
        UpdateMapRange();
        Vector3 MovePos = m_clsRoot2D.position;
        FixMapPostion(ref MovePos);
        m_clsRoot2D.position = MovePos;
    }

    void OnPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2)
    {
        Debuger.AddLog("OnPinchEnd fingerPos1;" + fingerPos1 + " fingerPos2:" + fingerPos2);
        SetEditState(EditState.Normal);
    }

    void OnFingerSwipe( int fingerIndex,  Vector2 startPos,  FingerGestures.SwipeDirection direction,  float velocity )
	{
	
	}
	
	void OnFingerTap( int fingerIndex,  Vector2 fingerPos,  int tapCount )
	{
	
	
	}
	
	void OnFingerStationaryBegin( int fingerIndex,  Vector2 fingerPos )
	{
	
	
	}
	
	void OnFingerStationary( int fingerIndex,  Vector2 fingerPos,  float elapsedTime )
	{
	
	
	}
	
	void OnFingerStationaryEnd( int fingerIndex,  Vector2 fingerPos,  float elapsedTime )
	{
	
	
	}
	
	void OnFingerLongPress( int fingerIndex,  Vector2 fingerPos )
	{
		
        Debug.Log("OnFingerLongPress " + fingerPos);
	
	
	}

    Vector3 GetWorldPos(Vector2 screenPos)
    {
        Camera clsCamera = Camera.main;
        // The depth is the z distance from the main camera to this object, so the returned point
        // lies on this object's z plane.
        Vector3 vWorldPos = clsCamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y,Mathf.Abs(transform.position.z-clsCamera.transform.position.z)));
        return vWorldPos;
    }

    public void CreateItem(Transform clsItem)
    {
        Vector3 nowPos = GetWorldPos(Input.mousePosition);
        nowPos.z = 0.0f;
        Transform clsNewEditor= Instantiate(clsItem, nowPos,Quaternion.Euler(new Vector3(0,0,0)));
        float fScale = clsNewEditor.localScale.x;
        // Setting parent keeps the world scale by changing localScale, so the prefab's x scale is
        // then applied again as a uniform local scale.
        clsNewEditor.parent = transform;
        clsNewEditor.localScale = new Vector3(fScale, fScale, fScale);
        ItemCtrlBase clsItemBase = clsNewEditor.GetComponent<ItemCtrlBase>();
        clsItemBase.Init();
        clsItemBase.SetMove(true);
        AchievementDataFile.AddEventUseItemData(clsItemBase.m_clsItemCreatType);
        // This flag makes OnPickEntity use a zero drag offset and makes OnFingerUp treat a release
        // with no movement as a cancel.
        m_bCreate = true;
        OnPickEntity(clsNewEditor, Vector2.zero, true);
    }

    /// <summary>
    /// Starts an edit on the picked transform. It records whether the transform was just created,
    /// marks it releasable, and chooses the state from its type. Arrows start rotating, normal
    /// items start moving with their pose saved, the background button pans the map, and picking
    /// the player in editor mode starts play. With nothing picked, or no ItemCtrlBase on the pick,
    /// the rotate arrow is just detached.
    /// </summary>
    protected virtual void OnPickEntity(Transform clsEntity, Vector2 FingerPos2D, bool bIsCreate)
    {
        m_bIsCreateEntity = bIsCreate;
        if (clsEntity)
        {
            ItemCtrlBase clsItemBase = clsEntity.GetComponent<ItemCtrlBase>();
            if (clsItemBase)
            {
                clsItemBase.SetCanRelease(true);

                m_clsPosEditor = clsEntity;
                ItemCtrlBase.ItemGameType eType = clsItemBase.m_clsItemType;
                // Picking anything but the arrow detaches the arrow from its previous item.
                if(eType!=ItemCtrlBase.ItemGameType.RotateArrow)
                {
                    m_clsRotateArrowCtrl.SetTarget(null);
                }
                if (eType != ItemCtrlBase.ItemGameType.BG_Button)
                {
                    m_clsRoot2DButton.gameObject.SetActive(false);
                }
                //以当前屏幕方向为（1，0）计算当前点击方向与X正方向的夹角
                switch (eType)
                {
                    case ItemCtrlBase.ItemGameType.RotateArrow:
                        {
                            m_fMousDownRot = CaculateAngle(m_clsPosEditor, GetWorldPos(FingerPos2D));
                            m_vOldRotation = m_clsPosEditor.localEulerAngles;
                            m_clsRotateArrowCtrl.BeginRotate();
                            SetEditState(EditState.Rotate);
                            m_tagOldPosAndRot.vPos = m_clsPosEditor.position;
                            m_tagOldPosAndRot.vRot = m_clsPosEditor.localEulerAngles;
                            m_bSelected = true;
                        }
                        break;
                    case ItemCtrlBase.ItemGameType.Normal:
                        {
                            m_clsPosEditor.GetComponent<ItemCtrlBase>().SetMove(true);
                            SetEditState(EditState.Move);
                            m_tagOldPosAndRot.vPos = m_clsPosEditor.position;
                            m_tagOldPosAndRot.vRot = m_clsPosEditor.localEulerAngles;
                            // A created item has no press offset, so it is centered on the finger.
                            if (m_bCreate)
                            {
                                m_vDeltaPos = Vector3.zero;
                            }
                            else
                            {
                                m_vDeltaPos = m_clsPosEditor.position - GetWorldPos(FingerPos2D);


                            }

                            m_bSelected = true;
                        }
                        break;
                    case ItemCtrlBase.ItemGameType.Player:
                        {
                            m_clsRotateArrowCtrl.SetTarget(null);
                            if (GameManager.GetCurModel() == GameManager.Game_Type.Editor)
                            {
                                m_clsGameMenu.SetGameMode(GameManager.Game_Type.Game);

                            }
                        }
                        break;
                    case ItemCtrlBase.ItemGameType.EndPoint:
                        {

                        }
                        break;
                    case ItemCtrlBase.ItemGameType.BG_Button:
                        {
                            m_clsPosEditor.GetComponent<ItemCtrlBase>().SetMove(true);
                            SetEditState(EditState.MoveAll);
                            m_vDeltaPos =m_clsRoot2D.position - GetWorldPos(FingerPos2D);
                            m_bSelected = true;

                        }
                        break;

                    default:
                        {

                        }
                        break;


                }

            }
            else
            {
                m_clsRotateArrowCtrl.SetTarget(null);
            }
        }
        else
        {
            m_clsRotateArrowCtrl.SetTarget(null);

        }

    }
}
