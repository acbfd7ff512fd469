/*
 * Bridges game code to Android Java classes through AndroidJavaClass static calls for Google Play
 * sign-in, banner ads, achievements, leaderboards and in-app billing, and opens Twitter and
 * Facebook share pages by URL. Start stores the hosting instance and its GameObject name in
 * statics. The game-service methods need that instance to run coroutines, and the billing call
 * passes the name to the plugin. Each game-service call bumps a shared curdelay counter, runs
 * through a coroutine after that many seconds, and then decrements the counter, so a burst of
 * calls reaches the native side about a second apart. Exceptions from the Java bridge are caught
 * and logged instead of reaching callers, except in IsSignIn.
 */
using System;
using System.Collections;
using UnityEngine;

public class usegoogle: MonoBehaviour
{

    #region 幽灵的字段
	/// <summary>
	/// Billing response code that payfailmessage compares with the number after the '#' in a
	/// failure message.
	/// </summary>
	protected const int BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED = 7;
    private const string NATIVE_UTILS_CLASS = "com.gardetro.water.drop.NativeUtils";
    private const string IAB_PLUGIN_CLASS = "com.gardetro.water.drop.GooglePlayIABPlugin";
    private static string TwitterUrl = "http://twitter.com/intent/tweet";
    /// <summary>
    /// Item id of the most recent GooglePay request, stored just before the plugin's PayStart call.
    /// </summary>
    public static string nowpayid = string.Empty;
    /// <summary>
    /// Consume flag of the most recent GooglePay request, where 0 consumes the item and 1 keeps it,
    /// as GooglePay's summary describes.
    /// </summary>
    public static int nowpaytype = 1;
    private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
    private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
    /// <summary>
    /// Start replaces this default with the hosting GameObject's real name, and GooglePay passes it
    /// to PayStart.
    /// </summary>
    public static string objname = "Main Creama";
    private const int DELAY_TIME = 1;
    /// <summary>
    /// Instance that hosts the delay coroutines; it stays null until some instance's Start runs,
    /// and until then the game-service methods log an error and do nothing.
    /// </summary>
    private static usegoogle nowuse;
    /// <summary>
    /// Count of game-service calls that are still waiting or running; each new call uses the count
    /// after its own increment as its delay in seconds.
    /// </summary>
    private static int curdelay;
    /// <summary>
    /// Because Start sets these values, a call made before it runs, such as one from another
    /// object's Awake, finds nowuse null and is dropped.
    /// </summary>
    public void Start()
    {
        Debug.Log("usegoogle.Start()");
        objname = gameObject.name;
        nowuse = this;
        curdelay = 0;
    }

    void Update()
    {

    }
    #endregion 幽灵的字段
    #region CoRoutiness
    static System.Action al;
    static System.Action am;

    /// <summary>
    /// Waits delaySeconds times DELAY_TIME (1) measured on realtimeSinceStartup, so the wait runs
    /// in real seconds even when Time.timeScale is 0, rechecking each frame, then invokes action.
    /// For example, the third call queued in a row gets delaySeconds 3 and runs about 3 s later.
    /// </summary>
    static System.Collections.IEnumerator DelayToInvokeDo(System.Action action, float delaySeconds)
    {
        float pauseEndTime = Time.realtimeSinceStartup + DELAY_TIME * delaySeconds;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
        action();
    }
    #endregion CoRoutiness
    #region shareAPI
    public static void ShareTwitter(string sharestr, string language)
    {
        // The text and language are both URL-escaped, so spaces or '&' in them cannot split the
        // query string.
        Application.OpenURL(TwitterUrl + "?text=" + WWW.EscapeURL(sharestr) + "&lang=" + WWW.EscapeURL(language));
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
    public static void ShareToFacebook(string nameParameter, string captionParameter, string descriptionParameter, string linkParameter = "", string pictureParameter = "", string redirectParameter = "http://www.facebook.com/")
    {
        // Every parameter is escaped before being appended; with the defaults, link and picture go
        // out as empty values.
        Application.OpenURL(FACEBOOK_URL + "?app_id=" + FACEBOOK_APP_ID + "&link=" + WWW.EscapeURL(linkParameter) + "&name=" + WWW.EscapeURL(nameParameter) + "&caption=" + WWW.EscapeURL(captionParameter) + "&description=" + WWW.EscapeURL(descriptionParameter) + "&picture=" + WWW.EscapeURL(pictureParameter) + "&redirect_uri=" + WWW.EscapeURL(redirectParameter));
    }
    #endregion shareAPI

    /// <summary>
    /// Reads the native sign-in state directly. This method has no try/catch, so a bridge failure
    /// throws to the caller; inside the delayed lambdas such a failure lands in their catch blocks.
    /// </summary>
    public static bool IsSignIn()
    {
        AndroidJavaClass clsNative = new AndroidJavaClass(NATIVE_UTILS_CLASS);
        return clsNative.CallStatic<bool>("isSignedIn");
    }
    #region virtual callback
    //支付成功回调
    public virtual void payscuessmessage(string s)
    {
        Debug.Log(s);
    }

    //支付失败回调
    public virtual void payfailmessage(string s)
    {
        Debug.Log(s);
        //将返回信息分开
        string[] s_spilts = s.Split('#');

        string sku = s_spilts[0];
        int responseCode = int.Parse(s_spilts[1]);

        if (responseCode == BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED)
        {
        }
    }
    #endregion virtual callback

    #region auth API
    /// <summary>
    /// 登录gameservice账号
    /// </summary>
    public static void UserSignIn()
    {
        // Sign-in and sign-out run immediately instead of through the curdelay coroutine, and any
        // bridge exception is only logged.
        try
        {
            AndroidJavaClass clsNative = new AndroidJavaClass(NATIVE_UTILS_CLASS);
            clsNative.CallStatic("gameServicesSignIn");
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    public static void UserSignOut()
    {
        try
        {
            AndroidJavaClass clsNative = new AndroidJavaClass(NATIVE_UTILS_CLASS);
            clsNative.CallStatic("gameServicesSignOut");
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    #endregion auth API
    #region Ads API
    public static void ShowBannerAd()
    {
        // The banner is toggled through showAd and hideAd, which, like sign-in, run at once and do
        // not touch curdelay.
        try
        {
            AndroidJavaClass clsNative = new AndroidJavaClass(NATIVE_UTILS_CLASS);
            clsNative.CallStatic("showAd");
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    public static void HideBannerAd()
    {
        try
        {
            AndroidJavaClass clsNative = new AndroidJavaClass(NATIVE_UTILS_CLASS);
            clsNative.CallStatic("hideAd");
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    #endregion Ads API
    #region GameService API
    /// <summary>
    /// 显示成就界面
    /// </summary>
    public static void ShowAchievementUI()
    {
        Debug.Log("usegoogle.ShowAchievementUI");
        // A call needs a started instance to host its coroutine; without one it is logged and
        // dropped, not kept for later.
        if (nowuse == null)
        {
            Debug.LogError(nowuse);
            return;
        }
        // Incrementing before StartCoroutine makes this call wait one second longer than the
        // latest pending one; for example, with two calls pending, this one waits 3 s.
        curdelay++;
        nowuse.StartCoroutine(DelayToInvokeDo(() =>
        {
            try
            {
                AndroidJavaClass clsNative = new AndroidJavaClass(NATIVE_UTILS_CLASS);
                // When the player is not signed in, the native side receives 1 through settowho
                // and then a sign-in request; ShowLeaderBoardUI follows the same path with 2.
                if (IsSignIn())
                {
                    clsNative.CallStatic("showAchievements");
                }
                else
                {
                    clsNative.CallStatic("settowho", 1);
                    UserSignIn();
                }
            }
            catch (Exception e)
            {
                // An exception from IsSignIn or from the show call takes the same
                // settowho-then-sign-in path as being signed out.
                Debug.Log(e.Message);
                AndroidJavaClass clsRetry = new AndroidJavaClass(NATIVE_UTILS_CLASS);
                clsRetry.CallStatic("settowho", 1);
                UserSignIn();
            }
            // The decrement sits after the try/catch, so the counter drops even when the native
            // call throws; otherwise later calls would keep waiting longer.
            curdelay--;
        }, curdelay));
        
    }
				
    /// <summary>
    /// 显示排行榜界面
    /// </summary>
    public static void ShowLeaderBoardUI()
    {
        if (nowuse == null)
        {
            Debug.LogError(nowuse);
            return;
        }
        curdelay++;
        nowuse.StartCoroutine(DelayToInvokeDo(() =>
        {
            try
            {
                AndroidJavaClass clsNative = new AndroidJavaClass(NATIVE_UTILS_CLASS);
                if (IsSignIn())
                {
                    clsNative.CallStatic("showLeaderboards");
                }
                else
                {
                    // Same flow as ShowAchievementUI, except that 2 is passed to settowho.
                    clsNative.CallStatic("settowho", 2);
                    UserSignIn();
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                AndroidJavaClass clsRetry = new AndroidJavaClass(NATIVE_UTILS_CLASS);
                clsRetry.CallStatic("settowho", 2);
                UserSignIn();
            }
            curdelay--;
        }, curdelay));
    }
    #endregion GameService API
    #region IAB API
    /// <summary>
    /// 开始购买
    /// </summary>
    /// <param name="strItemTypeId">拥有消费项的id</param>
    /// <param name="strExtraVerifyInfo">验证信息</param>
    /// <param name="type">支付成功后是否消耗掉购买项  0:消耗 1:不消耗</param>
    public static void GooglePay(string strItemTypeId, string strExtraVerifyInfo, int type = 0)
    {
        try
        {
            AndroidJavaClass clsPlugin = new AndroidJavaClass(IAB_PLUGIN_CLASS);
            // The consume type is stored and sent through setbuytype before PayStart, so the
            // plugin has it when the purchase begins.
            nowpaytype = type;
            clsPlugin.CallStatic("setbuytype", type);
            nowpayid = strItemTypeId;
            // objname goes along with the item id and verify info; it is the name Start read from
            // the hosting GameObject.
            clsPlugin.CallStatic("PayStart", strItemTypeId, strExtraVerifyInfo, objname);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// 完成购买
    /// </summary>
    /// <param name="strItemTypeId"></param>
    public static void GooglePayEnd(string strItemTypeId)
    {
        try
        {
            AndroidJavaClass clsPlugin = new AndroidJavaClass(IAB_PLUGIN_CLASS);
            // Forces type 1 before ReqItemInfo, overriding whatever type the last GooglePay call
            // set.
            clsPlugin.CallStatic("setbuytype", 1);
            clsPlugin.CallStatic("ReqItemInfo", strItemTypeId);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    #endregion IAB API
    #region GameService API
    public static void GoogleSubmitScore(string leaderboardID, int score)
    {
        if (nowuse == null)
        {
            Debug.LogError(nowuse);
            return;
        }
        // Delayed like the UI calls, but when the player is not signed in the score is skipped
        // instead of prompting sign-in.
        curdelay++;
        Debug.Log("GoogleSubmitScore curdelay:"+curdelay);
        nowuse.StartCoroutine(DelayToInvokeDo(() =>
        {
            try
            {
                AndroidJavaClass clsNative = new AndroidJavaClass(NATIVE_UTILS_CLASS);
				if (IsSignIn())
                {
                    // The int score is widened to long for the Java submitScore call.
                    clsNative.CallStatic("submitScore", leaderboardID, (long)score);
                }
                else
                {                 
                }
            }
            catch (Exception e)
            {                
                Debug.Log(e.Message);
            }
            curdelay--;
            Debug.Log("GoogleSubmitScore curdelay:" + curdelay);
        }, curdelay));
		
    }

    public static void GoogleUnlockAch(string AchID)
    {
        Debug.Log("GoogleUnlockAch" + AchID);
        if (nowuse == null)
        {
            Debug.LogError(nowuse);
            return;
        }
        curdelay++;
        Debug.Log("GoogleUnlockAch curdelay:"+curdelay);
        nowuse.StartCoroutine(DelayToInvokeDo(() =>
        {
            try
            {
                AndroidJavaClass clsNative = new AndroidJavaClass(NATIVE_UTILS_CLASS);
                // Sends the unlock only when signed in; otherwise nothing is sent or retried, and
                // curdelay still drops afterward.
                if (IsSignIn())
                {
                    clsNative.CallStatic("unlockAchievement", AchID);
                }
                else
                {   
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
            curdelay--;
            Debug.Log("GoogleUnlockAch curdelay:" + curdelay);
        }, curdelay));
        
    }

    public static void incrementAch(string AchID, int numstep)
    {
        if (nowuse == null)
        {
            Debug.LogError(nowuse);
            return;
        }
        curdelay++;
        nowuse.StartCoroutine(DelayToInvokeDo(() =>
        {
                try
                {
                    AndroidJavaClass clsNative = new AndroidJavaClass(NATIVE_UTILS_CLASS);
                    if (IsSignIn())
                    {
                        // numstep is passed unchanged to incrementAchievement, and nothing is sent
                        // while signed out.
                        clsNative.CallStatic("incrementAchievement", AchID, numstep);
                    }
                    else
                    {
                    }
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message);
                }
                curdelay--;
        }, curdelay));
    }
    #endregion GameService API

}
