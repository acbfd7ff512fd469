/*
 * Spawns a floating TextUpEffect message as a child of this object, at its position and rotation;
 * pressing key 1 spawns a fixed test message.
 */
using UnityEngine;

public class ShowMessageText : MonoBehaviour {

    public TextUpEffect ObjMsgText;

    // Use this for initialization
    void Start () {
    
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            ShowMessage("Update 成功！");
        }
    }

    public void ShowMessage(string strText)
    {
        TextUpEffect clsMsgText = Instantiate(ObjMsgText, transform.position, transform.rotation);
        clsMsgText.transform.parent = transform;
        clsMsgText.SetText(strText);
    }
}
