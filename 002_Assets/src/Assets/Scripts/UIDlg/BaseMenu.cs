/*
 * Shared show and hide logic for menus. Show toggles the object, can snap its x position to
 * m_fResetX, runs the one-time language setup, and then calls the OnShow hook that subclasses
 * extend.
 */
using UnityEngine;

public class BaseMenu : MonoBehaviour
{ 
	protected string m_strClassName;

	private bool m_bIsShow = false;

	protected string m_strBasePath;

	protected bool m_bInitLanguageData = false;

	public bool m_bResetPosX = true;
	
	public float m_fResetX = 0;
	
	protected bool m_bSendMessage = true;

	public bool m_bUGUI = false;

	private void InitLanguageUIData()
	{
		if(m_bInitLanguageData == false)
		{
			OnInitLanguageUIData();
			m_bInitLanguageData = true;
		}
	}

	public virtual void OnInitLanguageUIData()
	{
	}

	public virtual void Show(bool bShow)
	{
		m_bIsShow = bShow;

		if(bShow == true)
		{
			if(m_bUGUI)
			{
				// uGUI menus clear this flag on every show, so their language setup runs each time
				// they open, while NGUI menus run it only on the first show.
				m_bInitLanguageData = false;
				gameObject.SetActive(bShow);
			}
			else
			{
				NGUITools.SetActive(gameObject,bShow);
			}

			if(m_bResetPosX == true)
			{
				gameObject.transform.position = new Vector3(m_fResetX,gameObject.transform.position.y,gameObject.transform.position.z);
			}
			InitLanguageUIData();
			OnShow();
		}
		else
		{
			NGUITools.SetActive(gameObject,bShow);
		}
	}

	protected virtual void OnShow()
	{
		GlobalStatistics.ShowInterstitial();
		if(m_bSendMessage == true)
		{
		}
	}

	public bool IsShow()
	{
		return m_bIsShow;
	}

	protected virtual void ReceiveOnshow()
	{

	}
}
