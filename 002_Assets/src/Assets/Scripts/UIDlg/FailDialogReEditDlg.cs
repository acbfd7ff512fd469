/*
 * Confirmation shown after a failure that offers to go back to the editor. Yes, with at least one
 * coin, adds the cost items back into the package, refreshes the item counts, switches to editor
 * mode, calls UpdateTotalScore(-1) and unpauses. No reopens the fail dialog.
 */
using UnityEngine;

public class FailDialogReEditDlg : BaseLggMenu
{
	private UISprite m_clsResult_icon;
	
	private GameManager m_clsGameManager;
	
	private GameMenu m_clsGameMenu;
	
	private FailDialog m_clsFailDialog;
	
	private ContainerFactory m_clsContainerFactory;
	
	private UICoins m_clsUICoins;
	
	
	private void Start()
	{
		GameObject clsRetryButton = transform.FindChild("No_Button").gameObject;
		UIEventListener.Get(clsRetryButton).onClick = OnNoButtonDown;
		
		GameObject clsReEditButton = transform.FindChild("Yes_Button").gameObject;
		UIEventListener.Get(clsReEditButton).onClick = OnReEditButtonDown;
		
		UISprite clsInGameInfo = transform.FindChild("Text_Info").GetComponent<UISprite>();
		m_lstUISprite.Add(clsInGameInfo);
		
		m_clsUICoins = transform.FindChild("MyCoinPanel").GetComponent<UICoins>();
		
		m_clsGameManager = GameObject.Find("Root2D/DrawRoot/EventNodeManager").GetComponent<GameManager>();
		
		m_clsGameMenu = GameObject.Find("UI Root/Camera/Anchor/GameMenu").GetComponent<GameMenu>();
		
		m_clsFailDialog = GameObject.Find("UI Root/Camera/Anchor/GameMenu/FailDialog").GetComponent<FailDialog>(); 
		
		m_clsContainerFactory = transform.parent.FindChild("ItemEditorPanle/ItemListContainer").GetComponent<ContainerFactory>();
	}
	
	private void OnReEditButtonDown(GameObject Button)
	{
		// With zero coins or fewer the button does nothing and the dialog stays open.
		if(PlayerData.g_tagPlayerData.m_nMyCoins > 0)
		{
			TxtPlayerItemPackage.m_lstPackageItemList += TxtPlayerItemPackage.m_lstCostItemList;
			m_clsContainerFactory.UpdateEditItemsCountUI();
			
			m_clsGameMenu.SetGameMode(GameManager.Game_Type.Editor);
			GlobalClass.UpdateTotalScore(-1);
			
			m_clsGameMenu.PauseGame(false);
			
			Show(false);
		}
	}
	
	private void OnNoButtonDown(GameObject Button)
	{
		m_clsFailDialog.Show(true);
		Show(false);
	}
	
	protected override void OnShow()
	{
		// Turned off so that when No reopens the fail dialog, it does not replay its sound, its
		// animations or the review prompt.
		m_clsFailDialog.SetActiveEffect(false);
		m_clsUICoins.SetCoin(PlayerData.g_tagPlayerData.m_nMyCoins);
		base.OnShow();
	}
}
