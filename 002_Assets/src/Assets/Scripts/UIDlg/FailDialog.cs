/*
 * Failure dialog. Start wires its three buttons and looks up collaborators by fixed scene paths,
 * so those objects must exist when it starts. Retry returns to editor mode, clears placed items,
 * resets the timer and unpauses. Re-edit hands off to the re-edit tips dialog, and the return
 * button loads the main menu. Each display refreshes the coin count and, if effects are enabled,
 * plays the sound and animations and may replace itself with the review dialog.
 */
using UnityEngine;

public class FailDialog : BaseLggMenu
{
	private UISprite m_clsResult_icon;

	public AudioSource m_AudioClip; 

	private GameManager m_clsGameManager;
	
	private GameMenu m_clsGameMenu;

	private UIAnimCtrl[] m_lstUIAnimCtrlList;
	
	private ContainerFactory m_clsContainerFactory;

	private BaseMenu m_clsFailDialogReEditDlg;

	private ReviewDlg m_clsReviewDlg;

	private UICoins m_clsUICoins;

	/// <summary>
	/// FailDialogReEditDlg clears this before it shows, so a return to this dialog from there skips
	/// the sound, the animations and the review prompt.
	/// </summary>
	private bool m_bEnableEffect = true;

	private void Start()
	{
		GameObject clsReturnMainMenuButton = transform.FindChild("Return_Main_Menu_Button").gameObject;
		UIEventListener.Get(clsReturnMainMenuButton).onClick = OnReturnMainMenuButtonDown;
		GameObject clsRetryButton = transform.FindChild("Retry_Button").gameObject;
		UIEventListener.Get(clsRetryButton).onClick = OnRetryButtonDown;

		GameObject clsReEditButton = transform.FindChild("ReEdit_Button").gameObject;
		UIEventListener.Get(clsReEditButton).onClick = OnReEditButtonDown;

		m_clsResult_icon = transform.FindChild("Result_Icon").GetComponent<UISprite>();


		m_clsGameManager = GameObject.Find("Root2D/DrawRoot/EventNodeManager").GetComponent<GameManager>();
		
		m_clsGameMenu = GameObject.Find("UI Root/Camera/Anchor/GameMenu").GetComponent<GameMenu>();

		m_clsFailDialogReEditDlg = GameObject.Find("UI Root/Camera/Anchor/GameMenu/FailDialog_ReEdit_Tips").GetComponent<BaseMenu>();
		m_clsReviewDlg = GameObject.Find("UI Root/Camera/Anchor/GameMenu/CommentDlg").GetComponent<ReviewDlg>();

		m_clsUICoins = transform.FindChild("ReEdit_Button").GetComponent<UICoins>();

		m_lstUIAnimCtrlList = transform.GetComponentsInChildren<UIAnimCtrl>();

		m_clsContainerFactory = transform.parent.FindChild("ItemEditorPanle/ItemListContainer").GetComponent<ContainerFactory>();
	}

	private void OnReEditButtonDown(GameObject Button)
	{
		m_clsFailDialogReEditDlg.Show(true);
		Show(false);
	}

	private void OnReturnMainMenuButtonDown(GameObject Button)
	{
		GlobalClass.NextScence(GlobalClass.ScenceName.MainMenu);
	}

	private void OnRetryButtonDown(GameObject Button)
	{
		m_clsGameMenu.SetGameMode(GameManager.Game_Type.Editor);

		m_clsGameManager.ClearAllItem();
		m_clsGameMenu.ResetGameTime();

		m_clsGameMenu.PauseGame(false);
		
		Show(false);
	}

	protected override void OnShow()
	{
		base.OnShow();

		m_clsUICoins.SetCoin(PlayerData.g_tagPlayerData.m_nMyCoins);

		if(m_bEnableEffect)
		{
			m_AudioClip.Play();
			for(int i = 0;i < m_lstUIAnimCtrlList.Length;i++)
			{
				m_lstUIAnimCtrlList[i].PlayAnim();
			}

			if(GlobalStatistics.IsShowReviewDlg())
			{
				ShowReviewDlg(true);
			}
		}
	}

	private void ShowReviewDlg(bool bShow)
	{
		// Registers this dialog as the review dialog's parent, then hides this one while the
		// review dialog is visible, which is why Show gets the opposite flag.
		m_clsReviewDlg.SetParentDlg(this,null);
		m_clsReviewDlg.Show(bShow);
		
		Show(!bShow);
	}

	public void SetActiveEffect(bool bActive)
	{
		m_bEnableEffect = bActive;
	}
}
