/*
 * Unlock purchase dialog: Awake wires the close, cancel and yes buttons, and yes starts a
 * platform-specific purchase whose result arrives through OnBuySuccess, OnBuyFailed or
 * OnBuyCancel. Success unlocks through TxtUserHardModeFile.ChargeUnLock(true), and each of the
 * three result methods hides the dialog. When g_bUsePlugs is false, or on platforms other than
 * Android and iPhone, no store is called and success is reported at once.
 */
using UnityEngine;

public class UnlockDlg : BaseLggMenu {

    ShowMessageText m_clsShowMessageText;

    void Awake()
    {
        GameObject Tmp;
        Tmp = transform.FindChild("Hide_Close_Button").gameObject;
        UIEventListener.Get(Tmp).onClick = OnCloseButtonDown;

        Tmp = transform.FindChild("Cancel_Button").gameObject;
        UIEventListener.Get(Tmp).onClick = OnCloseButtonDown;
        // Cancel and Yes buttons and the Text sprite join the base menu's lists; the hidden close
        // button does not.
        m_lstUIImageButton.Add(Tmp.GetComponent<UIImageButton>());

        Tmp = transform.FindChild("Yes_Button").gameObject;
        UIEventListener.Get(Tmp).onClick = OnBuyBtn;
        m_lstUIImageButton.Add(Tmp.GetComponent<UIImageButton>());

        UISprite TmpText= transform.FindChild("Text").GetComponent<UISprite>();
        m_lstUISprite.Add(TmpText);


        
        // Found by full scene path, so the board must exist when Awake runs.
        Tmp = GameObject.Find("UI Root/Camera/Anchor/BoardMessagePoint");
        m_clsShowMessageText = Tmp.GetComponent<ShowMessageText>();
    }

    void OnBuyBtn(GameObject button) 
    {
        Debug.Log("OnBuyBtn");
        if (GlobalClass.g_bUsePlugs) 
        {
            if (Application.platform == RuntimePlatform.Android) 
            {
                // Nothing is handled here; the dialog stays open until a result method is called.
                usegoogle.GooglePay("android.test.purchased", "仅需信息费2美元", 0);
                Debuger.AddLog("GooglePay:android.test.purchased");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                useapple.Purchase("com.allevan.korokoro_unlock01");
            }
            else
            {
                OnBuySuccess("Pc Test");
            }
        }
        else
        {
            OnBuySuccess("Buy Test");
        }
    }

    void OnCloseButtonDown(GameObject Button)
    {
        Show(false);
    }

    public void OnBuySuccess(string s)
    {
        Debuger.AddLog("OnBuySuccess:"+s);
        Debug.Log(s);
        TxtUserHardModeFile.ChargeUnLock(true);
        Show(false);
    }
    
    public void OnBuyFailed(string s)
    {
        Debug.Log(s);
        Debuger.AddLog("OnBuyFailed:"+s);
        Show(false);
    }
    
    public void OnBuyCancel(string s)
    {
        Debug.Log(s);
        Debuger.AddLog("OnBuyCancel:"+s);
        Show(false);
    }
}
