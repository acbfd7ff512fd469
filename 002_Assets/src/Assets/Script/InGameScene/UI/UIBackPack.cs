/*
 * Builds a shop grid from a JSON item list and lets the player pick one item, raise or lower its
 * count, confirm it into a buy list, and then commit every confirmed item at once. m_Selected,
 * m_TotalCoin and m_PlusCoin are shared by the handlers. m_TotalCoin is the coin total across the
 * whole visit. m_PlusCoin is the change made to the current selection since it was picked, so
 * cancelling can roll back exactly that part. OnShow resets all of this state. CalculatePackegItem
 * separately deducts used items from the stored package.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class UIBackPack : BaseLggMenu
{
	/// <summary>
	/// Grid layout: items per row, cell spacing, and the offset of the first cell.
	/// </summary>
	private const int rowcount = 9;
	private const float hoffset = 108;
	private const float voffset = 105;
	private const float hstart = 58;
	private const float vstart = 50;
	
	public MenuCoin m_Coin;
	public TextAsset m_ItemInfo;
	public GameObject m_Tips;
	public GameObject m_SelCount;
	public Image m_SelIcon;
	public Text m_SelIconCount;
	public ContainerFactory m_ContainerFactory;
	
	private SItem m_Selected = null;
	public SItem ItemPrefab;
	private ItemCountList m_BuyList = new ItemCountList();
	private int m_TotalCoin = 0;
	private int m_PlusCoin = 0;
	private RectTransform m_OldRect;
	private RectTransform m_clsRectTransform;
	private BaseMenu m_clsHidePanel;
	private PauseDlg m_clsPauseDlg;
	
	/// <summary>
	/// The hierarchy paths must exist, or GetComponent on the null result of Find throws.
	/// </summary>
	void Awake()
	{
		m_OldRect = new RectTransform();
		m_clsRectTransform = GetComponent<RectTransform>();
		m_OldRect = m_clsRectTransform;
		m_clsHidePanel = GameObject.Find("UI Root/Camera/Anchor/UGUI_Hide_Close_Button").GetComponent<BaseMenu>();
		Debug.Log(m_clsRectTransform.localPosition);
		m_clsPauseDlg = GameObject.Find("UI Root/Camera/Anchor/GameMenu/PauseDialog").GetComponent<PauseDlg>();
	}
	// Use this for initialization
	void Start()
	{
		LoadItems();
	}
	
	protected override void OnLoadUGUI()
	{
		m_lstUIImage.Add(transform.FindChild("Title").GetComponent<Image>());
		m_lstUIImage.Add(transform.FindChild("Tips/TipTxt").GetComponent<Image>());
	}
	
	/// <summary>
	/// Each opening starts a fresh session: empty buy list, zero totals, every item at count zero
	/// and unchecked.
	/// </summary>
	protected override void OnShow()
	{
		base.OnShow();
		m_BuyList.DataClear();
		m_TotalCoin = 0;
		m_PlusCoin = 0;
		m_Coin.UpdateCoin();
		SItem[] itms = transform.Find("Items/Viewport/Content").GetComponentsInChildren<SItem>();
		for(int i = 0; i < itms.Length; ++i)
		{
			itms[i].CoinCount = 0;
			itms[i].GetComponent<Toggle>().isOn = false;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	/// <summary>
	/// Only entries whose "sell" flag is true get a cell. i walks the JSON entries while i1 counts
	/// the placed cells, so skipped entries leave no gaps in the grid.
	/// </summary>
	public void LoadItems()
	{
		m_ContainerFactory = GameObject.Find("UI Root/Camera/Anchor/GameMenu/ItemEditorPanle/ItemListContainer").GetComponent<ContainerFactory>();
		JsonData itemInfo = JsonMapper.ToObject(m_ItemInfo.text);
		Transform ct = transform.Find("Items/Viewport/Content");
		ToggleGroup tgp = ct.GetComponent<ToggleGroup>();
		int i = 0, i1 = 0;
		for(; i < itemInfo["Items"].Count; ++i)
		{
			if(!(bool)itemInfo["Items"][i]["sell"])
				continue;
			SItem itm = Instantiate(ItemPrefab);
			itm.transform.parent = ct;
			// Example with i1 = 10: column 10 % 9 = 1 gives x = 108 + 58 = 166, and row 1 gives y
			// = -105 - 50 = -155.
			itm.transform.localPosition = new Vector3(i1 % rowcount * hoffset + hstart, -i1 / rowcount * voffset - vstart, 0);
			itm.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			itm.GetComponent<Toggle>().group = tgp;
			// The listener fires both when the toggle turns on and when it turns off, so
			// SelectItem checks isOn itself.
			itm.GetComponent<Toggle>().onValueChanged.AddListener((bool val) =>
			{
				SelectItem(itm);
			});
			Sprite spt = Lgg.getGUISprite(itemInfo["Items"][i]["icon"].ToString());
			itm.SetItem(spt, (ItemCtrlBase.ItemType)(int)itemInfo["Items"][i]["id"]);
			itm.CoinCount = 0;
			++i1;
		}
	}
	
	/// <summary>
	/// When the toggle turns on, any uncommitted change on the previous selection is rolled back
	/// before this item becomes current. When it turns off, the call goes to OnCancelClicked.
	/// </summary>
	public void SelectItem(SItem item)
	{
		Toggle tg = item.gameObject.GetComponent<Toggle>();
		if(tg.isOn)
		{
			if(m_Selected != null)
			{
				m_TotalCoin -= m_PlusCoin;
				m_Coin.CoinCount -= m_TotalCoin;
				m_Selected.CoinCount -= m_PlusCoin;
				m_PlusCoin = 0;
			}
			m_Tips.SetActive(false);
			m_SelCount.SetActive(true);
			m_Selected = item;
			m_PlusCoin = 0;
			m_SelIcon.sprite = item.Icon.sprite;
			m_SelIcon.SetNativeSize();
			m_SelIconCount.text = item.Count.text;
		}
		else
		{
			this.OnCancelClicked();
		}
	}
	
	/// <summary>
	/// Caps the visit's total at the player's coin balance. With 5 coins, the sixth press returns
	/// without change.
	/// </summary>
	public void PlusItem()
	{
		if(m_TotalCoin >= PlayerData.g_tagPlayerData.m_nMyCoins)
			return;
		++m_TotalCoin;
		m_Selected.CoinCount++;
		m_PlusCoin++;
		m_Coin.CoinCount -= m_TotalCoin;
		m_SelIconCount.text = m_Selected.Count.text;
	}
	
	/// <summary>
	/// m_PlusCoin can go below zero when lowering a count confirmed earlier, and a later cancel
	/// then adds those units back.
	/// </summary>
	public void MinusItem()
	{
		if(m_TotalCoin <= 0 || m_Selected.CoinCount <= 0)
			return;
		--m_TotalCoin;
		m_Selected.CoinCount--;
		m_PlusCoin--;
		m_Coin.CoinCount -= m_TotalCoin;
		m_SelIconCount.text = m_Selected.Count.text;
	}
	
	/// <summary>
	/// Needs a current selection. The item's count is stored in the buy list under its id, while
	/// m_TotalCoin keeps accumulating until OnAddItems.
	/// </summary>
	public void OnOKClicked()
	{
		m_Tips.SetActive(true);
		m_SelCount.SetActive(false);
		m_PlusCoin = 0;
		m_BuyList.SetData((int)m_Selected.Itemid, m_Selected.CoinCount);
		m_Selected.GetComponent<Toggle>().isOn = false;
		m_Selected = null;
	}
	
	public void OnCancelClicked()
	{
		if(m_Selected)
		{
			m_TotalCoin -= m_PlusCoin;
			m_Selected.CoinCount -= m_PlusCoin;
			m_PlusCoin = 0;
			m_Coin.CoinCount -= m_TotalCoin;
			m_Selected.GetComponent<Toggle>().isOn = false;
		}
		m_Tips.SetActive(true);
		m_SelCount.SetActive(false);
		m_Selected = null;
	}
	
	/// <summary>
	/// A selection still open is confirmed first. Coins, the package list and the save file change
	/// only when the total is nonzero.
	/// </summary>
	public void OnAddItems()
	{
		if(m_Selected)
			OnOKClicked();
		if(m_TotalCoin != 0)
		{
			TxtPlayerItemPackage.m_lstPackageItemList += m_BuyList;
			PlayerData.g_tagPlayerData.m_nMyCoins -= m_TotalCoin;
			GlobalClass.SaveAllFiles();
			m_ContainerFactory.UpdateEditItemsCountUI();
		}
		Show(false);
	}
	
	public void OnCancelBuy()
	{
		Show(false);
	}
	
	/// <summary>
	/// Showing moves the panel to its local origin. Hiding calls Play on the pause dialog. The
	/// hide-close button and the pause dialog are shown or hidden along with this panel.
	/// </summary>
	public override void Show(bool bShow)
	{
		base.Show(bShow);
		if(bShow)
		{
			m_clsRectTransform.localPosition = new Vector3(0, 0, 0);
		}
		else
		{
			m_clsRectTransform = m_OldRect;
			m_clsPauseDlg.Play();
		}
		m_clsHidePanel.Show(bShow);
		m_clsPauseDlg.Show(bShow);
	}
	
	/// <summary>
	/// The cost is the items used in the scene minus the system-supplied ones, with negative
	/// entries clamped to zero. The cost is then taken from the package, which is also clamped at
	/// zero and then shown again.
	/// </summary>
	public void CalculatePackegItem()
	{
		TxtPlayerItemPackage.m_lstCostItemList = GlobalClass.m_clsScenceRecorder.GetUseItemList() - TxtPlayerItemPackage.m_lstSystemItemList;
		for(int i = 0; i < TxtPlayerItemPackage.m_lstCostItemList.nCount; ++i)
		{
			if(TxtPlayerItemPackage.m_lstCostItemList.GetData(i) < 0)
			{
				TxtPlayerItemPackage.m_lstCostItemList.SetData(i, 0);
			}
		}
		TxtPlayerItemPackage.m_lstPackageItemList -= TxtPlayerItemPackage.m_lstCostItemList;
		for(int i = 0; i < TxtPlayerItemPackage.m_lstPackageItemList.nCount; ++i)
		{
			if(TxtPlayerItemPackage.m_lstPackageItemList.GetData(i) < 0)
			{
				TxtPlayerItemPackage.m_lstPackageItemList.SetData(i, 0);
			}
		}
		m_ContainerFactory.UpdateEditItemsCountUI();
	}
}
