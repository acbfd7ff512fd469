/*
 * Coin shop. On opening it shows fixed prices chosen by language. A buy request goes to the Google
 * or Apple purchase call depending on platform, and on other platforms it counts as an immediate
 * success. A success adds 30 or 100 coins according to the product id, and an unknown id adds
 * nothing but still refreshes the coin display and saves.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIShop : BaseLggMenu
{
	public MenuCoin coin;
	
	public Text Price30;
	public Text Price100;

	protected override void OnLoadUGUI()
	{
		m_lstUIImage.Add(transform.FindChild("Title").GetComponent<Image>());
		m_lstUIImage.Add(transform.FindChild("Notice").GetComponent<Image>());
		m_lstUIButton.Add(transform.Find("Buy30").GetComponent<Button>());
		m_lstUIButton.Add(transform.Find("Buy100").GetComponent<Button>());
		m_lstUIImage.Add(transform.FindChild("Coin/Money").GetComponent<Image>());
		m_lstUIImage.Add(transform.FindChild("Coins/Money").GetComponent<Image>());
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// After hiding, m_bInitLanguageData is cleared.
	/// </summary>
	public void CloseShop()
	{
		this.Show(false);
		m_bInitLanguageData = false;
	}
	
	protected override void OnShow ()
	{
		if(Lgg.s_LanguageType == Lgg.LanguageType.JP)
		{
			Price30.text = "120";
			Price100.text = "360";
		}
		else
		{
			Price30.text = "0.99";
			Price100.text = "2.99";
		}
	}
	
	/// <summary>
	/// The item string is the product id. Android passes it as both arguments with quantity 1.
	/// </summary>
	public void BuyItem(string item)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			usegoogle.GooglePay(item, item, 1);
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			useapple.Purchase(item);
		}
		else
		{
			this.OnBuySuccess(item);
		}
	}
	
	public void OnBuySuccess(string msg)
	{
		if(msg.Equals("com.allevan.karakuri_coin30"))
		{
			PlayerData.g_tagPlayerData.m_nMyCoins += 30;
		}
		else if(msg.Equals("com.allevan.karakuri_coin100"))
		{
			PlayerData.g_tagPlayerData.m_nMyCoins += 100;
		}
		coin.UpdateCoin();
		GlobalClass.SaveAllFiles();
	}
	
	public void OnBuyFailed(string msg)
	{
		Debug.Log("PayFail:" + msg);
	}
}
