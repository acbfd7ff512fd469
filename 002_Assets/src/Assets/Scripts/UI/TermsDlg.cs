/*
 * Terms dialog, shown at start while TxtSetingFile reports that the terms still need showing. The
 * detail button opens the terms page in a browser. Agreeing clears that flag, saves all files and
 * hides the dialog.
 */
using UnityEngine;

public class TermsDlg : BaseLggMenu {

    void Awake()
    {
        GameObject gameObject;
        gameObject = transform.FindChild("DetailButton").gameObject;
        UIEventListener.Get(gameObject).onClick = this.OnDetailButtonDown;
        m_lstUIImageButton.Add(gameObject.GetComponent<UIImageButton>());

        gameObject = transform.FindChild("AgreeButton ").gameObject;
        UIEventListener.Get(gameObject).onClick = this.OnAgreeButtonDown;
        m_lstUIImageButton.Add(gameObject.GetComponent<UIImageButton>());

        UISprite clsSprite;
        clsSprite = transform.FindChild("TermsText").GetComponent<UISprite>();
        m_lstUISprite.Add(clsSprite);
      

    }

	// Use this for initialization
	void Start () {

        if ( TxtSetingFile.IsShowTerms())
        {
            Show(true);
        }else
        {
            Show(false);
        }
	}


    void OnDetailButtonDown(GameObject Button)
    {
        Application.OpenURL("http://terms.example/sp/terms/");
 
    }

    void OnAgreeButtonDown(GameObject Button)
    {
        // The flag is cleared before SaveAllFiles, so the saved settings carry the agreement.
        TxtSetingFile.SetShowTerms(false); 
        GlobalClass.SaveAllFiles(); 
        Show(false);
    }
}
