/*
 * Dialog whose Resume button hides it, restores the editor list panel's depth, unpauses through
 * the parent GameMenu, saves all files and switches GameManager to Editor mode. Init is guarded by
 * m_bInit and runs from both Start and Show, so Show may be called before Start. Unlike PauseDlg,
 * Show here only changes the panel depth and does not pause the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseDlgBegin : BaseMenu {

	private GameMenu GameMenu;
	private UIPanel m_clsEditorList;
    private GameManager m_clsGameManager;
    List<UIImageButton> m_lstUIImageButton = new List<UIImageButton>();
    List<UISprite> m_lstUISprite = new List<UISprite>();
    UISprite m_clsSuccess_Info;
    bool m_bInit = false;

    void Start()
    {
        Init();
    }

	void Init()
	{
        // Later calls return at once, so the click handler and the sprite list are set up only
        // once.
        if ( m_bInit ) return;
        m_bInit = true;
		GameMenu = transform.parent.GetComponent<GameMenu> ();

		
		GameObject clsResumeButton = transform.FindChild("Resume_Game_Button").gameObject;
		UIEventListener.Get(clsResumeButton).onClick = this.OnResumeGameButtonDown;

        UISprite clsTitle = transform.FindChild("Title").GetComponent<UISprite>();
        m_lstUISprite.Add(clsTitle);

        m_clsEditorList = GameObject.Find("UI Root/Camera/Anchor/GameMenu/ItemEditorPanle/ItemListContainer/Panel").GetComponent<UIPanel>();

        m_clsGameManager = GameObject.Find("Root2D/DrawRoot/EventNodeManager").GetComponent<GameManager>();

        m_clsSuccess_Info = transform.FindChild("Success_Info").GetComponent<UISprite>(); m_lstUISprite.Add(m_clsSuccess_Info);
    }

	public override void Show(bool bShow)
	{
		base.Show(bShow);
        // Init runs after base.Show but before m_clsEditorList is used, because Show can be called
        // before Start.
        Init();

        if ( bShow ) m_clsEditorList.depth = 0;
		else m_clsEditorList.depth = 1;
	}

	void OnResumeGameButtonDown(GameObject Button)
	{
        OnCloseButtonDown(Button);
	}

        void OnCloseButtonDown(GameObject Button)
    {
        m_clsEditorList.depth = 1;
        GameMenu.PauseGame(false);
        Show(false);
        GlobalClass.SaveAllFiles();
        // This runs after saving, so the game manager is left in Editor mode once the dialog
        // closes.
        m_clsGameManager.SetGameModel(GameManager.Game_Type.Editor);
    }
    public override void OnInitLanguageUIData()
    {
        base.OnInitLanguageUIData();

        ItemCtrlBase.ItemType eGameEnd = GameManager.GetGameEndType();
        int nIndex = (int)eGameEnd - (int)ItemCtrlBase.ItemType.AI_End_Item_Hole;

        m_clsSuccess_Info.spriteName = SuccessInfoData.SuccessInfoTypeNameList[nIndex];
        m_clsSuccess_Info.MakePixelPerfect();

        foreach (UIImageButton clsImageButton in m_lstUIImageButton)
        {
            Lgg.setImageButton(clsImageButton);
        }

        foreach (UISprite clsSprite in m_lstUISprite)
        {
            Lgg.setSprite(clsSprite);
        }
    }
}
