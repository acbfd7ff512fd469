/*
 * Base panel that shows and hides by moving rather than deactivating. Show(true) optionally moves
 * the object to x = m_fResetX, keeping y and z, runs OnInitLanguageUIData once, then calls OnShow;
 * Show(false) moves it back to the position recorded in Awake.
 */
using UnityEngine;

public class BaseMenuTest : MonoBehaviour
{ 
	protected string m_strClassName;
	
	private bool m_bIsShow = false;
	
	protected string m_strBasePath;
	
	protected bool m_bInitLanguageData = false;
	
	public bool m_bResetPosX = true;
	
	public float m_fResetX = 0;
	
	protected bool m_bSendMessage = true;

	protected Vector3 m_vBornPos = Vector3.zero;
	
	private void Awake()
	{
		// Recorded before any Show call, so hiding returns the panel to where the scene placed it.
		m_vBornPos = gameObject.transform.position;
	}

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
			if(m_bResetPosX == true)
			{
				gameObject.transform.position = new Vector3(m_fResetX,gameObject.transform.position.y,gameObject.transform.position.z);
			}
			InitLanguageUIData();
			OnShow();
		} 
		else
		{
			gameObject.transform.position = m_vBornPos;
		}
	}
	
	protected virtual void OnShow()
	{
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
