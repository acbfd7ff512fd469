/*
 * Turns store callbacks into OnBuySuccess or OnBuyFailed messages; a failure string whose number
 * after '#' is 7 is reported as success.
 */
using UnityEngine;

public class GoogleAPI : usegoogle {

	public UIShop shop;

	public override void payscuessmessage(string s)
	{
		SendMessage("OnBuySuccess",s); 
		shop.OnBuySuccess(s);
	}
	
	
	public override void payfailmessage(string s) {
        Debug.Log(s);
		string[] ss=s.Split('#');
		string RespStr=ss[0];
		int iiiii=int.Parse(ss[1]);
		if(iiiii==7){
			SendMessage("OnBuySuccess",s); 
		}else{
			SendMessage("OnBuyFailed",s); 
		}
		
	}
	
}
