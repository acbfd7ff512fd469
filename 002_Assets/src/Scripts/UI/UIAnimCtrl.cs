/*
 * Plays a short sprite flipbook on a UISprite: Start builds frame names from m_AnimNameTmp plus 1
 * through MAX_ANIM_CLIP, PlayAnim resets playback, and Update shows the next frame every 0.1
 * seconds until the last.
 */
using UnityEngine;

public class UIAnimCtrl : MonoBehaviour 
{
	public int MAX_ANIM_CLIP = 5;
	public UISprite m_AnimSprite;
	public string m_AnimNameTmp;
	private string[] AnimName;
	private int m_nMaxCount = 0;
	private int m_nCurCount = 0;
	private float m_fOldTime = 0.0f;
	private bool m_bPlay = false;
	private float m_fDeltaTime = 0.1f;
	// Use this for initialization
	void Start () 
	{
		AnimName = new string[MAX_ANIM_CLIP];
		for(int i=0;i<MAX_ANIM_CLIP;i++)
		{
			SetAnimationName(i, m_AnimNameTmp+(i+1));
		}
		// This only stores m_nMaxCount; playback length comes from AnimName.Length.
		SetAnimationNameCount(1);
	}
	
	public void SetAnimationNameCount(int nMaxCount)
	{
		m_nMaxCount = nMaxCount;
		m_nCurCount = 0;
	}
	
	public void SetAnimationName(int nIndex,string name)
	{
		AnimName[nIndex] = name;
	}
	
	public void PlayAnim()
	{
		if(m_AnimSprite)
		{
			// The first timed tick shows AnimName[0] again, so frame one appears twice.
			m_AnimSprite.spriteName = AnimName[0];
			m_AnimSprite.MakePixelPerfect();
		}
		m_bPlay = true;
		m_nCurCount = 0;
        m_fOldTime = 0.0f;
	}	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.A))
		{
			PlayAnim();
		}
	
		if(m_bPlay)
		{
			m_fOldTime += Time.deltaTime;
			if(m_fOldTime > m_fDeltaTime)
			{
				// Subtracting keeps leftover time: 0.13 s shows one frame and carries 0.03 s.
				m_fOldTime -= m_fDeltaTime;
				if(m_AnimSprite)
				{
					m_AnimSprite.spriteName = AnimName[m_nCurCount];
					m_AnimSprite.MakePixelPerfect();
				}
				m_nCurCount++;
				if(m_nCurCount >= AnimName.Length)
				{
					m_bPlay = false;
					// The counter wraps to 0 once the last frame has been shown.
					m_nCurCount = m_nCurCount % AnimName.Length;
				}
			}
		}
	}
}
