using UnityEngine;

public class StageListDlg : BaseLggMenu
{

	void Start () {
	}
}
