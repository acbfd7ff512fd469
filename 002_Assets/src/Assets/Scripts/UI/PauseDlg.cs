/*
 * Pause dialog used during play. Opening it through Show moves the item editor list panel to depth
 * 0 and pauses the game through GameMenu. The retry, close and Play paths resume the game, hide
 * the dialog and put the panel back at depth 1. Returning to the main menu marks the game as over
 * before it loads the menu scene. When language data is applied, the dialog picks the
 * success-condition sprite for the current game end type from SuccessInfoData and runs each listed
 * widget through Lgg.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseDlg : BaseMenu
{


    /// <summary>
    /// This is the parent's GameMenu, used by the resume paths; m_clsGameMenu, found by absolute
    /// path in Start, is used by Show and by the return path.
    /// </summary>
    private GameMenu GameMenu;

    private UIPanel m_clsEditorList;

    UISprite m_clsSuccess_Info;

    GameManager m_clsGameManager;
    GameMenu m_clsGameMenu;

    List<UIImageButton> m_lstUIImageButton = new List<UIImageButton>();
    List<UISprite> m_lstUISprite = new List<UISprite>();

    void Awake()
    {
        // Cached in Awake, which runs before this object's Start, so the sprite is already in the
        // localization list when OnInitLanguageUIData runs.
        m_clsSuccess_Info = transform.FindChild("Success_Info").GetComponent<UISprite>(); m_lstUISprite.Add(m_clsSuccess_Info);
    }

    // Use this for initialization
    void Start () {

        GameMenu = transform.parent.GetComponent<GameMenu>();

        GameObject clsReturnMainButton = transform.FindChild("Return_Main_Menu_Button").gameObject;
        if (clsReturnMainButton)
        {
            UIEventListener.Get(clsReturnMainButton).onClick = this.OnReturnMainMenuButtonDown;
        }

        GameObject clsCloseButton = transform.FindChild("Hide_Close_Button").gameObject;
        UIEventListener.Get(clsCloseButton).onClick = this.OnCloseButtonDown;

        GameObject clsRetryButton = transform.FindChild("Retry_Button").gameObject;
        UIEventListener.Get(clsRetryButton).onClick = this.OnRetryButtonDown;


        m_clsEditorList = GameObject.Find("UI Root/Camera/Anchor/GameMenu/ItemEditorPanle/ItemListContainer/Panel").GetComponent<UIPanel>();

        m_clsGameManager = GameObject.Find("Root2D/DrawRoot/EventNodeManager").GetComponent<GameManager>();
        m_clsGameMenu = GameObject.Find("UI Root/Camera/Anchor/GameMenu").GetComponent<GameMenu>();
    }

   public override void Show(bool bShow)
    {
        base.Show(bShow);

        // The panel depth follows visibility; the resume handlers set it to 1 again after
        // Show(false).
        if ( bShow ) m_clsEditorList.depth = 0;
        else m_clsEditorList.depth = 1;

        m_clsGameMenu.PauseGame(bShow);
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    void OnReturnMainMenuButtonDown(GameObject Button)
    {
        m_clsGameMenu.SetGameMode(GameManager.Game_Type.GameOver);
        GlobalClass.NextScence(GlobalClass.ScenceName.MainMenu);
    }

    void OnRetryButtonDown(GameObject Button)
    {
        // This resumes through the parent GameMenu, and Show(false) then also calls
        // PauseGame(false) on m_clsGameMenu, so unpause is requested twice.
        GameMenu.PauseGame(false);
        Show(false);
        m_clsEditorList.depth = 1;
    }

    void OnCloseButtonDown(GameObject Button)
    {
        GameMenu.PauseGame(false);
        Show(false);
        GlobalClass.SaveAllFiles();
        m_clsEditorList.depth = 1;
        Debug.Log("OnCloseButtonDown:" + m_clsEditorList.depth);
     }

    public void Play()
    {
        GameMenu.PauseGame(false);
        Show(false);
        m_clsEditorList.depth = 1;
    }

    public override void OnInitLanguageUIData()
    {
        base.OnInitLanguageUIData();

        ItemCtrlBase.ItemType eGameEnd = GameManager.GetGameEndType();
        // This is the offset of the end type from AI_End_Item_Hole. An end type equal to
        // AI_End_Item_Hole gives index 0, the first entry, and the result must fall within the
        // eight entries of SuccessInfoTypeNameList.
        int nIndex = (int)eGameEnd - (int)ItemCtrlBase.ItemType.AI_End_Item_Hole;

        m_clsSuccess_Info.spriteName = SuccessInfoData.SuccessInfoTypeNameList[nIndex];
        m_clsSuccess_Info.MakePixelPerfect();


        foreach (UIImageButton clsImageButton in m_lstUIImageButton )
        {
            Lgg.setImageButton(clsImageButton);
        }

        foreach (UISprite clsSprite in m_lstUISprite)
        {
            Lgg.setSprite(clsSprite);
        }

    }

}
