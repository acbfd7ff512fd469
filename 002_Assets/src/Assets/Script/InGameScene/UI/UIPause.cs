/*
 * Pause dialog buttons: close hides the dialog and its cover, retry reloads the game scene with
 * the current scene id set again, and return loads the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPause : MonoBehaviour
{
	public Image m_Cover;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void OnCloseClicked()
	{
		gameObject.SetActive(false);
		m_Cover.gameObject.SetActive(false);
	}
	
	public void OnRetryClicked()
	{
	    GlobalClass.SetScenceID(GlobalClass.GetScenceID());
		GlobalClass.NextScence(GlobalClass.ScenceName.Game);
	}
	
	public void OnReturnClicked()
	{
		GlobalClass.NextScence(GlobalClass.ScenceName.MainMenu);
	}
}
