/*
 * Calls native iOS functions linked into the player for sign-in, leaderboards, achievements,
 * StoreKit purchases, analytics setup and Twitter sharing, with browser URLs as the share
 * fallbacks. Social calls pass through a static FIFO queue whose head entry is the command in
 * progress. PushCMD starts work only when the queue was empty, and native callbacks to this object
 * dequeue the finished entry and start the next. Each social method first queues a sign-in entry
 * when the player is not signed in, and a failed sign-in clears everything queued. Purchase
 * results come back through _onPurchaseItem and the overridable OnBuyResult.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class useapple : MonoBehaviour {
	private static string TwitterUrl = "http://twitter.com/intent/tweet";
	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
	private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
	#region IOS-API-DLL
	/// <summary>
	/// '__Internal' binds these functions to native code linked into the iOS player instead of a
	/// separate library.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void       _initGoogleAnalyze(string trackerid);
	[DllImport("__Internal")]
	private static extern void       _authenticateLocalPlayer(string objname);
	[DllImport("__Internal")]
	private static extern void       _reportScore(string leaderboardid, string objname, long score);
	[DllImport("__Internal")]
	private static extern void       _showLeaderboards();
	[DllImport("__Internal")]
	private static extern void       _reportProgress(string achivementid, double progress, string objname);
	[DllImport("__Internal")]
	private static extern void       _showAchivements();
	[DllImport("__Internal")]
	private static extern void       _initStorekit();
	[DllImport("__Internal")]
	private static extern void       _purchaseItem(string identifier, string objname);
	[DllImport("__Internal")]
	private static extern void       _restoreItem(string objname);
	[DllImport("__Internal")]
	private static extern bool       _shareTwitter(string text);
	#endregion IOS-API-DLL
	
	#region command queue
	//socialservices info
	enum SigninInfo
	{
		SI_Signin,
		SI_ShowAchivement,
		SI_ShowLeaderboard,
		SI_SubmitScore,
		SI_UnlockAchivement,
		SI_IncreaseAchivement,
	};
	//command queueinfo
	struct QueueBuffer
	{
		/// <summary>
		/// One queued command: curCMD selects the action, strbuffer1 holds the leaderboard or
		/// achievement id, lbuffer the score and dbuffer the achievement progress.
		/// </summary>
		public SigninInfo	curCMD;
		public long			lbuffer;
		public string		strbuffer1;
		public string		strbuffer2;
		public double		dbuffer;
	}
	/// <summary>
	/// Only _onAuthenticate sets this flag and IsSignIn reads it, so the sign-in state starts false
	/// on each load.
	/// </summary>
	static bool Signined = false;
	/// <summary>
	/// Non-generic queue of boxed QueueBuffer values; the front entry is the one being executed or
	/// waiting for its native callback.
	/// </summary>
	static Queue CmdQueue = new Queue();
	#endregion command queue
	#region public static var
	static bool Inited = false;
	static string GoogleTrackerID = "YOUR_GA_TRACKER_ID";
	public static string objname = "Main Creama";
	#endregion public static var

	#region Runtime
	private void Awake()
	{
		// Native init runs at most once across all instances and only on the iPhone player.
		// objname, however, is updated by every Awake, so later native calls carry the name of the
		// last instance to wake.
		if(!Inited)
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				_initStorekit();
				_initGoogleAnalyze(GoogleTrackerID);
				Inited = true;
			}
		}
		objname = gameObject.name;
		Debug.Log("useapple.objname " + objname);
	}
	#endregion Runtime
	
	#region command queue
	private static void PushCMD(QueueBuffer buf)
	{
		CmdQueue.Enqueue(buf);
		// A count of 1 means the queue was empty, so this entry starts now; otherwise it waits for
		// the running entry's callback.
		if(CmdQueue.Count == 1)
			UpdateCMD();
	}
	#endregion command queue
	#region callback
	void _onAuthenticate(string message)
	{
		Debug.Log("_onAuthenticate:" + message);
		// On success the sign-in entry at the front is removed and the next command starts. Any
		// other message clears the whole queue, dropping the commands that were waiting on
		// sign-in.
		if(message == "true")
		{
			Signined = true;
			CmdQueue.Dequeue();
			if(CmdQueue.Count != 0)
				UpdateCMD();
		}
		else
		{
			Signined = false;
			CmdQueue.Clear();
		}
	}
	
	void _onReportScore(string message)
	{
		Debug.Log("_onReportScore:" + message);
		// Report callbacks remove the front entry whatever the message says, then move on to the
		// next one.
		CmdQueue.Dequeue();
		if(CmdQueue.Count != 0)
			UpdateCMD();
	}
	
	void _onReportProgress(string message)
	{
		Debug.Log("_onReportProgress:" + message);
		CmdQueue.Dequeue();
		if(CmdQueue.Count != 0)
			UpdateCMD();
	}
	
	void _onPurchaseItem(string message)
	{
		// Goes through the virtual OnBuyResult so a subclass can replace the default SendMessage
		// handling.
		OnBuyResult(message);
	}
	
	/// <summary>
	/// Processed after the purchase is completed.  Sends either an OnBuySuccess or OnBuyFailed message.
	/// </summary>
	/// <param name="message">''true'' when the purchase is successful, else ''false''.</param>
	public virtual void OnBuyResult(string message)
	{
		// Any message containing 'true' counts as success; SendMessage targets components on this
		// same GameObject.
		if(message.Contains("true"))
		{
			SendMessage("OnBuySuccess", message);
		}
		else
		{
			SendMessage("OnBuyFailed", message);
		}
	}
	#endregion callback
	#region private method
	private static void UpdateCMD()
	{
		if(CmdQueue.Count == 0)
			return;
		// Peek instead of Dequeue keeps the entry at the front until its work is done; for
		// sign-in, score and progress, that means until the native callback arrives.
		QueueBuffer buffer = (QueueBuffer)CmdQueue.Peek();
		switch(buffer.curCMD)
		{
		case SigninInfo.SI_Signin:
			// Several sign-in entries can pile up while authentication is pending, because
			// UserSignIn checks only Signined; once signed in, the extra entries are dropped here
			// without another native call.
			if(IsSignIn())
			{
				CmdQueue.Dequeue();
				if(CmdQueue.Count != 0)
					UpdateCMD();
			}
			else
			{
				_authenticateLocalPlayer(objname);
			}
			break;
		case SigninInfo.SI_ShowAchivement:
			// Showing a UI needs no callback, so the entry is removed and the next one starts at
			// once, recursively.
			_showAchivements();
			CmdQueue.Dequeue();
			if(CmdQueue.Count != 0)
				UpdateCMD();
			break;
		case SigninInfo.SI_ShowLeaderboard:
			_showLeaderboards();
			CmdQueue.Dequeue();
			if(CmdQueue.Count != 0)
				UpdateCMD();
			break;
		case SigninInfo.SI_SubmitScore:
			_reportScore(buffer.strbuffer1, objname, buffer.lbuffer);
			break;
		case SigninInfo.SI_UnlockAchivement:
			// Unlocking reports a progress of 100.0, whereas IncreaseAchivement sends the caller's
			// value.
			_reportProgress(buffer.strbuffer1, 100.0, objname);
			break;
		case SigninInfo.SI_IncreaseAchivement:
			_reportProgress(buffer.strbuffer1, buffer.dbuffer, objname);
			break;
		default:
			Debuger.AddLog("Unknown queueinfo");
			break;
		}
	}
	#endregion private method
	#region shareAPI
	public static void ShareTwitter(string sharestr, string language)
	{
		// Tries the native share first and opens the tweet web page only when that call returns
		// false.
		bool bSucceed = _shareTwitter(sharestr);
		if(!bSucceed)
		{
			Application.OpenURL(TwitterUrl + "?text=" + WWW.EscapeURL(sharestr) + "&lang=" + WWW.EscapeURL(language));
		}
	}
	/// <summary>
	/// Facebook 分享接口
	/// </summary>
	/// <param name="nameParameter"> 显示文本1，如：分享weng4合成卡片吧。  </param>
	/// <param name="captionParameter"> 显示文本2，副标题。 </param>
	/// <param name="descriptionParameter"> 描述姓文本。 </param>
	/// <param name="linkParameter"> 点击链接地址。 </param>
	/// <param name="pictureParameter"> 显示图片。 </param>
	/// <param name="redirectParameter"> 。 </param>
	public static void ShareToFacebook(string nameParameter, string captionParameter, string descriptionParameter, string linkParameter = "",string pictureParameter = "",string redirectParameter = "http://www.facebook.com/")
	{
		Application.OpenURL(FACEBOOK_URL + "?app_id=" + FACEBOOK_APP_ID + "&link=" + WWW.EscapeURL(linkParameter) +  "&name=" + WWW.EscapeURL(nameParameter) + "&caption=" + WWW.EscapeURL(captionParameter) + "&description=" + WWW.EscapeURL(descriptionParameter) + "&picture=" + WWW.EscapeURL(pictureParameter) + "&redirect_uri=" + WWW.EscapeURL(redirectParameter));
	}
	#endregion shareAPI
	#region auth API
	public static void UserSignIn()
	{
		// When already signed in, no sign-in entry is queued, so the caller's command goes
		// straight to the queue.
		if(IsSignIn())
		{
			return;   
		}
		Debuger.AddLog("UserSignIn");
		QueueBuffer buf = new QueueBuffer();
		buf.curCMD = SigninInfo.SI_Signin;
		PushCMD(buf); 
	}
	public static bool IsSignIn()
	{
		return Signined;
	}
	public static void ShowAchievementUI()
	{
		// Example: while signed out, this queues [Signin, ShowAchivement] and authentication
		// starts. A 'true' reply removes Signin and opens the achievements UI, while a 'false'
		// reply empties the queue, so the UI never shows.
		UserSignIn();
		QueueBuffer buf = new QueueBuffer();
		buf.curCMD = SigninInfo.SI_ShowAchivement;
		PushCMD(buf);
	}
	
	public static void ShowLeaderBoardUI()
	{
		UserSignIn();
		QueueBuffer buf = new QueueBuffer();
		buf.curCMD = SigninInfo.SI_ShowLeaderboard;
		PushCMD(buf);
	}
	
	public static void SubmitScore(string leaderboardId, long score)
	{
		UserSignIn();
		QueueBuffer buf = new QueueBuffer();
		buf.curCMD = SigninInfo.SI_SubmitScore;
		buf.strbuffer1 = leaderboardId;
		buf.lbuffer = score;
		PushCMD(buf);
	}
	
	public static void UnlockAchivement(string achivID)
	{
		UserSignIn();
		QueueBuffer buf = new QueueBuffer();
		buf.curCMD = SigninInfo.SI_UnlockAchivement;
		buf.strbuffer1 = achivID;
		PushCMD(buf);
	}
	
	public static void IncreaseAchivement(string achivID, double process)
	{
		UserSignIn();
		QueueBuffer buf = new QueueBuffer();
		buf.curCMD = SigninInfo.SI_IncreaseAchivement;
		buf.strbuffer1 = achivID;
		buf.dbuffer = process;
		PushCMD(buf);
	}
	#endregion auth API
	
	#region iap API
	public static void Purchase(string payid)
	{
		// Purchases and restores skip the command queue and do not require sign-in; objname is
		// sent along with them.
		_purchaseItem (payid, objname);
	}
	public static void Restore()
	{
		_restoreItem (objname);
	}
	#endregion iap API
}
