/*
 * One stage button on the stage list. Init gives it a stage id, shows that id in its number
 * widget, wires its click and caches the lock icon. EnableRechargeUnlock decides what a click
 * does: load the stage, or send OnShowUnlockDlg upwards with the stage id, which StageListDlg
 * answers by opening its unlock dialog.
 */
using UnityEngine;

public class SelectStageButton : MonoBehaviour {

    public int m_nStageID;
    UIScore m_clsUIScore;

    UIImageButton m_clsUIImageButton;

    bool m_bRechargeUnlock;
    UISprite m_clsChargeLockIcon;
    void OnSelectStagDown(GameObject Button)
    {
        if (m_bRechargeUnlock)
        {
            GlobalClass.SetScenceID(m_nStageID);
            GlobalClass.NextScence(GlobalClass.ScenceName.Game);
        }else
        {
            SendMessageUpwards("OnShowUnlockDlg", m_nStageID);
        }

    }


    public void SetStageID(int nID)
    {
        m_nStageID = nID;
    }

    /// <summary>
    /// Must run before Unlock, IsUnlock or EnableRechargeUnlock is relied on, since it caches the
    /// button and icon they use; it leaves the stage enabled and recharge-unlocked.
    /// </summary>
    public void Init(int nID)
    {
        SetStageID(nID);

        m_clsUIScore = transform.FindChild("NumberMgr ").GetComponent<UIScore>();

        m_clsUIScore.SetScoreText(m_nStageID);


        UIEventListener.Get(gameObject).onClick = this.OnSelectStagDown;

        m_clsUIImageButton = GetComponent<UIImageButton>();


        m_clsChargeLockIcon = transform.FindChild("ChargeLockIcon").GetComponent<UISprite>();

        Unlock(true);

        EnableRechargeUnlock(true);
    }

    public void Unlock(bool bEnable)
    {
         m_clsUIImageButton.isEnabled =bEnable;
    }

    public bool IsUnlock(bool bEnable)
    {
         return m_clsUIImageButton.isEnabled ;
    }


    public void EnableRechargeUnlock( bool bEnable)
    {
        m_bRechargeUnlock = bEnable;
        if (m_clsChargeLockIcon)
        {
            if (m_bRechargeUnlock)
            {
                NGUITools.SetActive(m_clsChargeLockIcon.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(m_clsChargeLockIcon.gameObject, true);
            }
        }
    }

    public bool IsEnableRechargeUnlock()
    {
        return m_bRechargeUnlock;
    }

    public int GetStageID()
    {
        return m_nStageID;
    }

}
