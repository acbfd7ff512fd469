/*
 * Switches the game language from two buttons: each handler writes a language prefix into
 * TxtSetingFile, then passes the value read back from it to the Lgg component found on Root2D,
 * which Start must have cached first.
 */
using UnityEngine;

public class LanguageSetting : BaseMenu
{
    Lgg m_clsLggManager ;

    // Use this for initialization
    void Start () {

        GameObject clsJbutton;
        clsJbutton = transform.FindChild("JP_LG_Button").gameObject;
        UIEventListener.Get(clsJbutton).onClick = this.OnJapaneseButtonDonwn;

        clsJbutton = transform.FindChild("Uk_LG_Button").gameObject;
        UIEventListener.Get(clsJbutton).onClick = this.OnEnglishButtonDown;

        m_clsLggManager = GameObject.Find("Root2D").GetComponent<Lgg>();
    }

    void OnJapaneseButtonDonwn(GameObject button)
    {

        // The prefix is stored before it is read back, so Lgg receives exactly the value
        // TxtSetingFile now holds.
        TxtSetingFile.SetLanguageType("JP_");
        m_clsLggManager.SetLanguage(TxtSetingFile.GetLanguageType());
    }

    void OnEnglishButtonDown(GameObject button)
    {
        TxtSetingFile.SetLanguageType("UK_");
        m_clsLggManager.SetLanguage(TxtSetingFile.GetLanguageType());
    }
}
