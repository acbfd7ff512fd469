/*
 * Turns a UI button into a one-shot spawner: pressing it asks the scene's FingerEvent node to
 * create m_clsItemTmp, then destroys the button.
 */
using UnityEngine;

public class DragButton : MonoBehaviour
{
	private FingerEvent m_clsFingerEvent;
	public Transform m_clsItemTmp;
	
	// Use this for initialization
	void Start()
	{
		UIEventListener.Get(gameObject).onPress = OnCreateItem;
		m_clsFingerEvent = GameObject.Find("Root2D/DrawRoot/EventNodeManager").GetComponent<FingerEvent>();
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	void OnCreateItem(GameObject button, bool isPressed)
	{
		if(isPressed)
		{
			m_clsFingerEvent.CreateItem(m_clsItemTmp);
			GameObject.Destroy(gameObject);
		}
	}
}
