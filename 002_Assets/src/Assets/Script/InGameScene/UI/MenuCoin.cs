using UnityEngine;
using UnityEngine.UI;

//金币显示：CoinCount读出玩家的金币，写入的数字显示出来
public class MenuCoin : MonoBehaviour
{
	/// <summary>
	/// The getter reads the saved coins. The setter only changes the label, so the two can differ.
	/// </summary>
	public int CoinCount
	{
		get { return PlayerData.g_tagPlayerData.m_nMyCoins; }
		set { GetComponentInChildren<Text>(true).text = value.ToString(); }
	}
	
	//显示出来时就是当前的金币
	void OnEnable()
	{
		UpdateCoin();
	}
	
	public void UpdateCoin()
	{
		CoinCount = PlayerData.g_tagPlayerData.m_nMyCoins;
	}
}
