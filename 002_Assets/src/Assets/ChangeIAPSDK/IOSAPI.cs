using UnityEngine;
using System;

/// <summary>
/// iOS purchase handler that hands successful purchases to the assigned shop instead of using
/// SendMessage.
/// </summary>
public class IOSAPI : useapple
{
	public UIShop shop;
	/// <summary>
	/// Processed after the purchase is completed.  Forwards a successful purchase to the shop.
	/// </summary>
	/// <param name="message">''true'' when the purchase is successful, else ''false''.</param>
	public override void OnBuyResult(string message)
	{
		Debuger.AddLog("_onPurchaseItem:" + message);
		if(message.Contains("true"))
		{
			// Drops the first five characters, four for "true" plus one separator. For example,
			// "true:abc" becomes "abc".
			shop.OnBuySuccess (message.Substring(5));
		}
		else
		{

		}
	}
}
