using UnityEngine;

public class UIHelpDlg : BaseLggMenu
{
	
	// Use this for initialization
	void Start ()
	{
		GetComponent<ScrollPage>().OnPageChanged = OnScrollPageChanged;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnScrollPageChanged(int pageCount, int currentPageIndex)
	{
		// currentPageIndex is zero-based, so with 5 pages the end is index 4.
		if(pageCount == (currentPageIndex + 1)){
			Debug.Log("PageEnd");
		}
	}
	
	public void CloseHelp()
	{
		Show(false);
		this.transform.parent.gameObject.SetActive(false);
	}
}
