/*
 * Shows item counts from the player's edit item list on the drag-drop icons under m_clsUIGrid.
 * Start gathers the icons once and fills their counts, CreateIcon adds one to each icon of the
 * template's type, and OnGUI re-lays out the grid.
 */
using UnityEngine;

public class ContainerFactory : MonoBehaviour 
{
	private UIDragDropContainer m_clsUIDragDropContainer;
	public UIGrid m_clsUIGrid;
	private ExampleDragDropItem[] m_clsItemIconList;

	void Start () 
	{
		m_clsUIDragDropContainer = gameObject.GetComponent<UIDragDropContainer>();
		m_clsItemIconList = m_clsUIGrid.GetComponentsInChildren<ExampleDragDropItem>();
		UpdateEditItemsCountUI();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.A))
		{
			Debug.Log(TxtPlayerItemPackage.m_lstPackageItemList.GetData(0));
			TxtPlayerItemPackage.m_lstPackageItemList.AddData(0, 10);
			UpdateEditItemsCountUI();
		}
	}

	void OnGUI()
	{
		m_clsUIGrid.Reposition();
	}
	
	public bool CreateIcon(Transform clsIconTemplate)
	{
		ExampleDragDropItem tmp = clsIconTemplate.GetComponent<ExampleDragDropItem>();
		for(int i = 0; i < m_clsItemIconList.Length; i++)
		{
			// Every icon of the template's type gets one more, and the result is true even when
			// none match.
			if(m_clsItemIconList[i].m_eType == tmp.m_eType)
			{
				m_clsItemIconList[i].AddItemCount(1);
			}
		}
		return true;
	}

	public void UpdateEditItemsCountUI()
	{
		Debug.Log("UpdateEditItemsCountUI");
		ItemCountList clsItemCountList = GlobalClass.m_clsTxtPlayerItemPackage.GetEditItemList();
		for(int i = 0; i < m_clsItemIconList.Length; i++)
		{
			// The icon's type enum value is used as its index into the count list.
			int iIndex = (int)m_clsItemIconList[i].m_eType;
			
			m_clsItemIconList[i].SetItemCount(clsItemCountList.GetData(iIndex));
		}
	}
}
