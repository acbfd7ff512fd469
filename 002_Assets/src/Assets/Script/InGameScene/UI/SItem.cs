using UnityEngine;
using UnityEngine.UI;

//商店中的一个道具：图标、购买数量(每个一枚金币)
public class SItem : MonoBehaviour
{
	public Image Icon;
	public Text Count;
	public ItemCtrlBase.ItemType Itemid;
	
	private int m_nCoinCount;
	
	/// <summary>
	/// Always assign through this property, so the Count label stays in step with the value.
	/// </summary>
	public int CoinCount
	{
		get { return m_nCoinCount; }
		set
		{
			m_nCoinCount = value;
			Count.text = m_nCoinCount.ToString();
		}
	}
	
	public void SetItem(Sprite clsIcon, ItemCtrlBase.ItemType eItemID)
	{
		Icon.sprite = clsIcon;
		Itemid = eItemID;
	}
}
