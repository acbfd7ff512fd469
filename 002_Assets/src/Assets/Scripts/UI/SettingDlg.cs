/*
 * Settings dialog. Awake wires the close and Yes buttons to hide the dialog and save all files. It
 * collects the language buttons and title sprites for localization and registers the dialog with
 * Lgg. OnInitLanguageUIData then runs every collected widget through Lgg.
 */
using UnityEngine;

public class SettingDlg : BaseLggMenu {

	// Use this for initialization
    void Awake()
    {
        GameObject clsHideCloseButton = transform.FindChild("Hide_Close_Button").gameObject;
        UIEventListener.Get(clsHideCloseButton).onClick = this.OnCloseButtonDown;

        GameObject gameObject;
        gameObject = transform.FindChild("Yes_Button").gameObject;
        UIEventListener.Get(gameObject).onClick = this.OnCloseButtonDown;
        m_lstUIImageButton.Add(gameObject.GetComponent<UIImageButton>());

        // The language buttons are only added for localization here; their clicks are not wired in
        // this class.
        gameObject = transform.FindChild("Language_Seting/JP_LG_Button").gameObject;
        m_lstUIImageButton.Add(gameObject.GetComponent<UIImageButton>());

        gameObject = transform.FindChild("Language_Seting/Uk_LG_Button").gameObject;
        m_lstUIImageButton.Add(gameObject.GetComponent<UIImageButton>());

        UISprite clsSprite;
        clsSprite = transform.FindChild("Language_Seting").GetComponent<UISprite>();
        m_lstUISprite.Add(clsSprite);

        clsSprite = transform.FindChild("Setting_Title").GetComponent<UISprite>();
        m_lstUISprite.Add(clsSprite);

        Lgg.AddLggDialog(this);
    }

    void OnReturnStageButtonDown(GameObject Button)
    {
    }

    void OnReturnMainMenuButtonDown(GameObject Button)
    {
        GlobalClass.NextScence(GlobalClass.ScenceName.MainMenu);
    }

    void OnCloseButtonDown(GameObject Button)
    {
        // Hides the dialog before saving; the close and Yes buttons both take this path.
        Show(false);
        GlobalClass.SaveAllFiles();
    }

    public override void OnInitLanguageUIData()
    {
        base.OnInitLanguageUIData();

        // Both lists are filled once in Awake, so repeated calls restyle the same widgets.
        foreach (UIImageButton clsImageButton in m_lstUIImageButton)
        {
            Lgg.setImageButton(clsImageButton);
        }

        foreach (UISprite clsSprite in m_lstUISprite)
        {
            Lgg.setSprite(clsSprite);
        }

    }
}
