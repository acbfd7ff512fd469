/*
 * Review prompt opened over a fail or result dialog. SetParentDlg names the dialog to return to,
 * and showing the prompt turns that dialog's effects off. Each button hides the prompt and shows
 * the parent again. The No Way and Review buttons clear the review flag in TxtUserFile, while
 * Later leaves it as it is.
 */
using UnityEngine;

public class ReviewDlg : BaseLggMenu
{
    FailDialog m_clsFailDialog;
    ResultDialog m_clsResultDialog;

    void Start()
    {
        GameObject gameObject;
        gameObject = transform.FindChild("NoWay_Button").gameObject;
        UIEventListener.Get(gameObject).onClick = this.OnNoWayButton;
        m_lstUIImageButton.Add(gameObject.GetComponent<UIImageButton>());

        gameObject = transform.FindChild("Later_Button").gameObject;
        UIEventListener.Get(gameObject).onClick = this.OnLaterButton;
        m_lstUIImageButton.Add(gameObject.GetComponent<UIImageButton>());

        gameObject = transform.FindChild("Review_Button").gameObject;
        UIEventListener.Get(gameObject).onClick = this.OnReviewButton;
        m_lstUIImageButton.Add(gameObject.GetComponent<UIImageButton>());

        UISprite clsSprite = transform.FindChild("Text_Info").GetComponent<UISprite>();
        m_lstUISprite.Add(clsSprite);
    }

    /// <summary>
    /// Only one parent is expected; ShowRootDlg and OnShow prefer the fail dialog when both are
    /// set.
    /// </summary>
    public void SetParentDlg(FailDialog clsFailDialog, ResultDialog clsResultDialog)
    {
        m_clsFailDialog = clsFailDialog;
        m_clsResultDialog = clsResultDialog;
    }

    void OnNoWayButton(GameObject Button)
    {
        TxtUserFile.ShowReview(false);
        ShowRootDlg();
    }

    void OnLaterButton(GameObject Button)
    {
        ShowRootDlg();
    }

    void OnReviewButton(GameObject Button)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/jp/app/karakurikorokoro/idAPP_STORE_ID?mt=8");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID");
        }
        else
        {
            // Platforms other than iPhone and Android, such as the editor, open both store pages.
            Application.OpenURL("itms-apps://itunes.apple.com/jp/app/karakurikorokoro/idAPP_STORE_ID?mt=8");
            Application.OpenURL("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID");
        }

        TxtUserFile.ShowReview(false);
        ShowRootDlg();
    }

    void ShowRootDlg()
    {
        // Unity objects test false when null or destroyed, so with neither parent set, only this
        // prompt is hidden.
        if (m_clsFailDialog)
        {
            m_clsFailDialog.Show(true);
        }
        else if (m_clsResultDialog)
        {
            m_clsResultDialog.Show(true);
        }

        Show(false);
    }

    protected override void OnShow()
    {
        // Effects are disabled before base.OnShow, so the parent's later showing does not replay
        // its effects or add coins again.
        if (m_clsFailDialog)
        {
            m_clsFailDialog.SetActiveEffect(false);
        }
        else if (m_clsResultDialog)
        {
            m_clsResultDialog.SetActiveEffect(false);
        }

        base.OnShow();
    }
}
