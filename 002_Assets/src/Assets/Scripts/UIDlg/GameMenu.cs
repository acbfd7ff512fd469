/*
 * In-game HUD controller that wires the pause, play, next-stage, item-list and shop buttons and
 * owns the message, pause, victory, fail and shop dialogs. Start finds children by path and hides
 * most dialogs, and the first Update finishes the initial show/hide. The Play button flips
 * GameManager between Editor and Game through SetGameMode, which also shows or hides the item
 * editor list. GameOver shows the victory or fail dialog, then sets GameManager to GameOver so
 * further calls do nothing.
 */
using UnityEngine;


public class GameMenu : MonoBehaviour 
{

	private bool m_bPause = false;

	private BaseMenu m_clsGameMessageDlg;

	private BaseMenu m_clsPauseDlg;

	private BaseMenu m_clsResultDlg;

	private FailDialog m_clsFailDlg;

	private GameObject m_clsHardPlayer;


	private GameManager m_clsGameManager;

	private BaseMenuTest m_clsEditorListDlg;


	private BaseMenu m_clsShopDlg;

	private UIImageButton m_clsShowItemListSwither;

	private GameTimer m_clsUITime;
	/// <summary>
	/// Seconds accumulated from Time.deltaTime, shown truncated: 2.7 seconds displays as 2.
	/// </summary>
	private float m_fGameTime = 0;

	/// <summary>
	/// Static, so it holds across scenes; Start sets 1 for Normal mode and 2 for any other mode.
	/// </summary>
	public static int g_nPlayerCount = 0;

	private bool m_bInitResultDlg = false;

	private GameManager.Game_Type m_eGameMode = GameManager.Game_Type.Editor;

	#region Game Time
	private void UpdateGameTime()
	{
		m_eGameMode = GameManager.GetCurModel();
		// The clock runs only in Game or Editor mode; it stops in GameOver, and because deltaTime
		// is scaled, timeScale 0 from PauseGame freezes it as well.
		if(m_eGameMode == GameManager.Game_Type.Game || m_eGameMode == GameManager.Game_Type.Editor)
		{
			m_fGameTime += Time.deltaTime;//Delta Time
			m_clsUITime.SetTime((int)m_fGameTime);
		}
	}

	public void ResetGameTime()
	{
		SetGameTime(0);
	}

	public void SetGameTime(float fTime)
	{
		m_fGameTime = fTime;
	}

	public float GetGameTime()
	{
		return m_fGameTime;
	}

	#endregion
	
	#region Game Exit Or Pause By Return Key
	/// <summary>
	/// isInStart keeps the pause and focus handlers idle until Start has run.
	/// </summary>
	private bool isInStart = false;
	private bool isInPause = false;
	private bool isInFocus = false;
	private bool gameIsRun = false;
	#endregion

	#region Game Player Count

	public static void SetPlayerCount(int nCount)
	{
		g_nPlayerCount = nCount;
	}

	public static int GetPlayerCount()
	{
		return g_nPlayerCount;
	}
	
	#endregion

	private void Start()
    {
		GameObject clsPauseButton = transform.FindChild("PauseButton").gameObject;
		UIEventListener.Get(clsPauseButton).onClick = OnPauseButtonDown;
		
		m_clsGameMessageDlg = transform.FindChild("GameMessageDialog").GetComponent<BaseMenu>();
		m_clsGameMessageDlg.Show(false);
		
		m_clsPauseDlg = transform.FindChild("PauseDialog").GetComponent<BaseMenu>();
		m_clsPauseDlg.Show(false);
		
		m_clsResultDlg = transform.FindChild("VictoryDialog").GetComponent<BaseMenu>();
		m_clsResultDlg.GetComponent<ResultDialog>().Init();
		
		m_clsFailDlg = transform.FindChild("FailDialog").GetComponent<FailDialog>();
		
		
		// Sets Time.timeScale to 1, so the scene starts unpaused even if timeScale was left at 0.
		PauseGame(false);

		if(TxtSetingFile.GetGameMode() == TxtSetingFile.GameMode.Normal)
		{
			SetPlayerCount(1);
		}
		else
		{
			SetPlayerCount(2);
		}

		AdstirAPI.HideBanner();
		
		isInStart = true;

		m_clsGameManager = GameObject.Find("Root2D/DrawRoot/EventNodeManager").GetComponent<GameManager>();
		
		m_clsEditorListDlg = transform.FindChild("ItemEditorPanle").GetComponent<BaseMenuTest>();
		m_clsEditorListDlg.Show(true);
		GameObject clsNextStageButton = transform.FindChild("Next_Stage_Button").gameObject;
		UIEventListener.Get(clsNextStageButton).onClick = OnNextStage;
		GameObject clsPlayButton = transform.FindChild("Play_Button").gameObject;
		UIEventListener.Get(clsPlayButton).onClick = OnGameModleChange;

		GameObject clsItemListShowSwither = transform.FindChild("ItemList_Show_Swither_Button").gameObject;
		UIEventListener.Get(clsItemListShowSwither).onClick = OnItemListShowSwither;
		m_clsShowItemListSwither = clsItemListShowSwither.GetComponent<UIImageButton>();
		
		GameObject clsShopButton = transform.FindChild("ItemEditorPanle/Shop_Button").gameObject; 
		UIEventListener.Get(clsShopButton).onClick = OnShop;

		m_clsShopDlg = GameObject.Find("UItems/ItemSelecter").GetComponent<BaseMenu>();
		m_clsShopDlg.Show(false);

		// Items start in their non-playing state; SetGameMode(Game) later passes true.
		ItemCtrlBase.PlayGame(false);

		m_clsUITime = transform.FindChild("TimerPanel").GetComponent<GameTimer>();
    }
    
    private void Update ()
    {
		// The initial dialog visibility is applied once on the first Update rather than in Start,
		// after ResultDialog.Init has run.
		if(!m_bInitResultDlg)
		{
			m_clsResultDlg.Show(false);
			m_clsFailDlg.Show(false);
			m_clsGameMessageDlg.Show(true);
			m_bInitResultDlg = true;
		}
		
		UpdateGameTime();

		// End, Home and Alpha1 open the victory, fail and pause dialogs directly, skipping
		// GameOver, so no mode change or achievements follow.
		if(Input.GetKeyDown(KeyCode.End))
		{
			m_clsResultDlg.Show(true);
		}

		if(Input.GetKeyDown(KeyCode.Home))
		{
			m_clsFailDlg.SetActiveEffect(true);
			m_clsFailDlg.Show(true);
		}


		if(Input.GetKeyDown(KeyCode.Alpha1))
		{
			m_clsShopDlg.Show(false);
			m_clsPauseDlg.Show(true);
		}


		// On Android only, the Escape key closes the shop and opens the pause dialog.
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				m_clsShopDlg.Show(false);
				m_clsPauseDlg.Show(true);
			}
		}
	}

	private void OnItemListShowSwither(GameObject button)
	{
		bool bShow = m_clsEditorListDlg.IsShow();
		
		bShow = !bShow;
		
		ItemListShow(bShow);
	}

	private void OnShop(GameObject button)
	{
		m_clsShopDlg.Show(true);
	}

	private void ItemListShow(bool bShow)
	{
		m_clsEditorListDlg.Show(bShow);//This First !! 
		
		// Each branch sets the displayed, hover and normal sprites to one name and the pressed
		// sprite to another, so the button reflects whether the list is open.
		if(bShow)
		{
			m_clsShowItemListSwither.GetComponent<UISprite>().spriteName = m_clsShowItemListSwither.hoverSprite = "Ui_anniu_xiajiang_zc";
			m_clsShowItemListSwither.normalSprite = "Ui_anniu_xiajiang_zc";
			m_clsShowItemListSwither.pressedSprite = "Ui_anniu_xiajiang_ax";
		}
		else
		{
			m_clsShowItemListSwither.GetComponent<UISprite>().spriteName = m_clsShowItemListSwither.hoverSprite = "Ui_anniu_shangsheng_zc";
			m_clsShowItemListSwither.normalSprite = "Ui_anniu_shangsheng_zc";
			m_clsShowItemListSwither.pressedSprite = "Ui_anniu_shangsheng_ax";
		}
	}

	private void OnGameModleChange(GameObject button)
	{
		m_eGameMode = GameManager.GetCurModel();

		Debug.Log(m_eGameMode);
		// Only Editor and Game swap with each other; any other mode, such as GameOver, is passed
		// unchanged to SetGameMode.
		switch(m_eGameMode)
		{
		case GameManager.Game_Type.Editor:
			m_eGameMode = GameManager.Game_Type.Game;

			break;
		case GameManager.Game_Type.Game:
			m_eGameMode = GameManager.Game_Type.Editor;

			break;
		default:break;	
		}

		SetGameMode(m_eGameMode);
	}

	public void SetGameMode(GameManager.Game_Type eGameType)
	{
		m_clsGameManager.SetGameModel(eGameType);//This First !! 
		// Game enables items and hides the list and its toggle button; Editor shows both again;
		// any other mode only updates GameManager.
		switch(eGameType)
		{
		case GameManager.Game_Type.Game:
			ItemCtrlBase.PlayGame(true);
			ItemListShow(false);
			NGUITools.SetActive(m_clsShowItemListSwither.gameObject,false);
			break;
		case GameManager.Game_Type.Editor:
			ItemListShow(true);
			NGUITools.SetActive(m_clsShowItemListSwither.gameObject,true);
			break;
		default:			
			break;	
		}
		
	}

	private void OnNextStage(GameObject button)
	{
		SetGameMode(GameManager.Game_Type.GameOver);

		// The next scene ID is clamped to the stage count from TxtUserFile: ID 5 becomes 6, while
		// ID 20 with a maximum of 20 stays 20.
		GlobalClass.SetScenceID(Mathf.Min(GlobalClass.GetScenceID() + 1, TxtUserFile.GetMaxStage()));
		GlobalClass.NextScence(GlobalClass.ScenceName.Game);
	}

	private void OnPauseButtonDown(GameObject button)
	{
		m_clsPauseDlg.Show(true);
	}

	public void PauseGame(bool bPause)
	{
		m_bPause = bPause;

		// timeScale 0 stops every scaled-time update, including the game clock above.
		if( m_bPause == true )
		{
			// Pause the game
			Time.timeScale = 0;
		}
		else
		{
			// Unpause the game
			Time.timeScale = 1;
		}
	}

	public void GameOver(bool bIsVirtory)
	{
		// This check makes the call one-shot: once GameManager is set to GameOver below, repeated
		// calls return at once.
		if(GameManager.GetCurModel() != GameManager.Game_Type.GameOver)
		{
			GlobalStatistics.ShowInterstitial();

			if(bIsVirtory)
			{
				transform.FindChild("ResultScore").GetComponent<ResultScore>().Show(true);
				m_clsResultDlg.Show(true);
			}
			else
			{
				m_clsFailDlg.SetActiveEffect(true);
				m_clsFailDlg.Show(true);
			}

			// Packed items are recalculated before the mode switches to GameOver.
			m_clsShopDlg.GetComponent<UIBackPack>().CalculatePackegItem();

			m_clsGameManager.SetGameModel(GameManager.Game_Type.GameOver);

			AddAchivement(bIsVirtory);
		}
	}

	private void AddAchivement(bool bIsVirtory)
	{
		// Every finished game counts toward all three play-count achievements, and a loss also
		// counts toward the fail-count one.
		AchievementDataFile.AddEventNormal(AchievementDataFile.AchievementType.GameTimes10);
		AchievementDataFile.AddEventNormal(AchievementDataFile.AchievementType.GameTimes50);
		AchievementDataFile.AddEventNormal(AchievementDataFile.AchievementType.GameTimes100);

		if(bIsVirtory)
		{
		}
		else
		{
			AchievementDataFile.AddEventNormal(AchievementDataFile.AchievementType.GameOverTimes50);
		}
		
	}

	private void CaculateScoresByTime()
	{
	}

	public void SetHardPlayer(GameObject clsHardPlayer)
	{
		m_clsHardPlayer = clsHardPlayer;
	}

	public void ActiveHardPlayer(bool bActive)
	{
		// Does nothing until SetHardPlayer has supplied an object.
		if( m_clsHardPlayer )
		{
			m_clsHardPlayer.SetActive(bActive);
		}
	}


	private void pauseGame()
	{
		gameIsRun = false;
		Debuger.AddLog(name + "===========暂停游戏。。");
	}
	
	private void resumeGame()
	{
		gameIsRun = true;
		Debuger.AddLog(name + "===========恢复游戏。。");

	}

	private void exitGame()
	{
		Debug.Log(name + "==========退出游戏。。");
	}
	
	/// <summary>
	/// Pause and focus events cancel each other: if a focus event came first, this pause only
	/// clears both flags; otherwise it marks the pause and clears gameIsRun.
	/// </summary>
	void OnApplicationPause()
	{
		if (!isInStart)
			return;

		if (isInFocus) 
		{
			isInPause = false;
			isInFocus = false;
		} 
		else 
		{
			isInPause = true;
			pauseGame();
		} // if (isInFocus)
	}

	void OnApplicationFocus()
	{
		if (!isInStart)
			return;

		// Mirrors the pause handler: after a pause, focus just clears both flags without calling
		// resumeGame; with no pending pause it marks focus and sets gameIsRun.
		if (isInPause)
		{
			isInPause = false;
			isInFocus = false;
		} 
		else 
		{
			isInFocus = true;
			resumeGame();
		} // if (isInPause) 
	}
	
	void OnApplicationQuit()
	{
		exitGame();
	}
}
