using System;
using UnityEngine;

//帮助页：左右滑动翻页，翻页后通知(页数，当前页)
public class ScrollPage : MonoBehaviour
{
	public Action<int, int> OnPageChanged;
	public Transform m_clsContent;
	public float m_fPageWidth = 1136;
	
	private int m_nCurPage = 0;
	
	void OnEnable()
	{
		FingerGestures.OnFingerSwipe += OnFingerSwipe;
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerSwipe -= OnFingerSwipe;
	}
	
	void OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		int nPageCount = m_clsContent.childCount;
		int nPage = m_nCurPage;
		if(direction == FingerGestures.SwipeDirection.Left)
		{
			nPage++;
		}
		else if(direction == FingerGestures.SwipeDirection.Right)
		{
			nPage--;
		}
		// Rejects swipes past the first or last page. A swipe in any other direction leaves nPage
		// equal to m_nCurPage and is ignored too.
		if(nPage < 0 || nPage >= nPageCount || nPage == m_nCurPage)
			return;
		m_nCurPage = nPage;
		// Example: page 2 with width 1136 moves the content to x = -2272.
		m_clsContent.localPosition = new Vector3(-m_nCurPage * m_fPageWidth, 0, 0);
		if(OnPageChanged != null)
		{
			OnPageChanged(nPageCount, m_nCurPage);
		}
	}
}
