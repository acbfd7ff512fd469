/*
 * Debug panel that reads stage ID, speed and speed-scale text fields, writes the speeds into
 * Gravity's static fields and loads the game scene, with extra buttons for a test unlock and the
 * leaderboard. Start looks up the child inputs, buttons and the message board by name or path, so
 * those objects must exist before any button is clicked.
 */
using UnityEngine;

public class TestMenu : MonoBehaviour
{
    private UIInput m_clsStageIDInput;

    private UIInput m_clsSpeedInput;

    private UIInput m_clsSpeedScaleInput;

    private ShowMessageText m_clsShowMessageText;
    private void Start()
    {
        m_clsStageIDInput = transform.FindChild("StageIDInput").GetComponent<UIInput>();
        m_clsSpeedInput = transform.FindChild("SpeedInput").GetComponent<UIInput>();
        m_clsSpeedScaleInput = transform.FindChild("SpeedScaleInput").GetComponent<UIInput>();
        m_clsShowMessageText = GameObject.Find("UI Root/Camera/Anchor/BoardMessagePoint").GetComponent<ShowMessageText>();

        UIEventListener.Get(transform.FindChild("StartButton").gameObject).onClick = OnStartButtonDown;
        UIEventListener.Get(transform.FindChild("LockStageButton").gameObject).onClick = OnLockStageButtonDown;
        UIEventListener.Get(transform.FindChild("SetSpeedButton").gameObject).onClick = OnShowText;
        UIEventListener.Get(transform.FindChild("RankingListButton").gameObject).onClick = OnShowRankingList;
    }

    void OnStartButtonDown(GameObject Button)
    {
        // float.Parse throws FormatException on empty or non-numeric text, so a bad field stops
        // the handler before the scene change.
        float fSpeed = float.Parse(m_clsSpeedInput.label.text);
        Gravity.m_fSpeed = fSpeed;

        float fScaleSpeed = float.Parse(m_clsSpeedScaleInput.label.text);
        Debuger.AddLog(fScaleSpeed.ToString());
        Gravity.m_fTestScaleSpeed = fScaleSpeed;

        // get Stage ID
        int nStageNumber = int.Parse(m_clsStageIDInput.label.text);

        // The stage ID is stored before the scene switch is requested.
        GlobalClass.SetScenceID(nStageNumber);
        GlobalClass.NextScence(GlobalClass.ScenceName.Game);
    }

    private void OnLockStageButtonDown(GameObject Button)
    {
        // The store call runs only on Android, but the unlock and message below happen on every
        // platform.
        if (Application.platform == RuntimePlatform.Android)
        {
            usegoogle.GooglePayEnd("android.test.purchased");
        }

        Debuger.AddLog("GooglePayEnd : android.test.purchased");
        // Passes false, while UnlockDlg's purchase success passes true.
        TxtUserHardModeFile.ChargeUnLock(false);
        m_clsShowMessageText.ShowMessage("OnLockStageButtonDown: ChargeUnLock!!!");
    }

    private void OnShowText(GameObject Button)
    {
        m_clsShowMessageText.ShowMessage("SetSpeedButton!!!");
    }

    private void OnShowRankingList(GameObject Button)
    {
        // Off Android, only the message is shown.
        if (Application.platform == RuntimePlatform.Android)
        {
            usegoogle.ShowLeaderBoardUI();
        }
        m_clsShowMessageText.ShowMessage("ShowLeaderBoardUI!!!");
    }
}
