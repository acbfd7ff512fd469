/*
 * Keeps an item icon's count label and its DragButton in step, so that a button sits over the icon
 * only while the count is above zero. A used button is counted off every frame and before every
 * count change.
 */
using UnityEngine;

//道具列表中的图标：显示可用数量；数量大于0时上面有一个DragButton，按下它就在场景中创建该道具
public class ExampleDragDropItem : MonoBehaviour
{
	public ItemCtrlBase.ItemType m_eType;
	public DragButton m_clsDragButtonTmp;

	private DragButton m_clsDragButton;
	private int m_nItemCount = 0;

	public void SetItemCount(int nCount)
	{
		m_nItemCount = nCount;
		GetComponentInChildren<UILabel>(true).text = m_nItemCount.ToString();
		// Creates at most one button: a count rising from 2 to 3 keeps the existing one.
		if(m_nItemCount > 0 && m_clsDragButton == null)
		{
			m_clsDragButton = Instantiate(m_clsDragButtonTmp, transform.position, transform.rotation);
			m_clsDragButton.name = "DragButton";
			m_clsDragButton.transform.parent = transform;
		}
		else if(m_nItemCount <= 0 && m_clsDragButton != null)
		{
			Destroy(m_clsDragButton.gameObject);
			m_clsDragButton = null;
		}
	}

	public void AddItemCount(int nCount)
	{
		TakeUsedButton();
		SetItemCount(m_nItemCount + nCount);
	}

	void Update()
	{
		TakeUsedButton();
	}

	//DragButton创建道具后会销毁自己：用掉一个
	private void TakeUsedButton()
	{
		// ReferenceEquals sees the C# reference still set while Unity's == reports the object
		// destroyed; together they mark a used button.
		if(!ReferenceEquals(m_clsDragButton, null) && m_clsDragButton == null)
		{
			// Cleared first so that the AddItemCount below, which calls back here, stops at once.
			// Its SetItemCount then puts up a fresh button if the count stays above zero, e.g. 2
			// becomes 1 with a new button.
			m_clsDragButton = null;
			AddItemCount(-1);
		}
	}
}
