using UnityEngine;
using UnityEngine.UI;

public class UIClearance : MonoBehaviour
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
	
	/// <summary>
	/// Hides this panel and the cover behind it; m_Cover must be assigned.
	/// </summary>
	public void OnStartClicked()
	{
		gameObject.SetActive(false);
		m_Cover.gameObject.SetActive(false);
	}
}
