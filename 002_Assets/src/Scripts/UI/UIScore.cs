/*
 * Shows an integer as a row of digit sprites taken from this object's children, with an optional
 * icon, a miss sprite for negatives and an animated count. Awake maps the children to slots by the
 * last character of their names. SetScoreText, SetToScoreText and SetTimeScore then write sprite
 * names into those slots. Update advances the count one step per frame and, when m_bIsTemporary is
 * false, moves the object and destroys it after half a second.
 */
using UnityEngine;


public class UIScore : MonoBehaviour
{
    public enum ScoreAligningType
    {
        Left,
        Center,
    }
    public string m_strScoreName;
    public int m_nMaxScoreCount;
    public string m_strScoreSPritName = "numbers_0";

    public bool m_bUseIcon;
    public string m_strIconName = "Number_plus";

    public bool m_bAnimScore;
    public ScoreAligningType m_nScoreAligningType;
    public float m_fAligningStep;

    Vector3 m_vBasePos;
    int m_nCurScore = -1;
    int m_nTargetScore = -1;
	private UISprite[] m_lstScoreSprite;

	bool m_bIsTemporary = true;
	string m_strMissName = "Number/Silver/miss";
	float m_fMaxLifeTime = 0.5f;
	float m_fOldTime = 0.0f;

	public void SetTemporary(bool bTemporary)
	{
		m_bIsTemporary = bTemporary;
	}

    void Awake()
    {
        // The spacing is scaled once by this object's x scale, since it offsets the object's local
        // position.
        m_fAligningStep = m_fAligningStep * base.gameObject.transform.localScale.x;
        m_lstScoreSprite = new UISprite[m_nMaxScoreCount];
        Transform[] TmpAllSprite = base.GetComponentsInChildren<Transform>();
        int nTmp = 0;
        foreach(Transform Tmp in TmpAllSprite)
        {
            if (Tmp.name != base.transform.name)
            {
                string TmpName = Tmp.name;
                // Only the last character is kept, so with 4 slots a child ending in 1 fills slot
                // 3 and one ending in 4 fills slot 0.
                TmpName = TmpName.Remove(0, TmpName.Length - 1);
				int.TryParse(TmpName, out nTmp );
                if (nTmp <= m_nMaxScoreCount)
                {
                    m_lstScoreSprite[m_nMaxScoreCount - nTmp] = Tmp.GetComponent<UISprite>();
                }
            }
            if (m_nScoreAligningType == ScoreAligningType.Center)
            {
                m_vBasePos = base.transform.localPosition;
            }
        }
        SetScoreText(1);
    }

	void Start()
	{
		m_fOldTime = Time.time;
	}

	public void SetToScoreText( int nNumber )
    {
        if (m_nCurScore < 0)
        {
            SetScoreText(nNumber);   
        }
        else
        {
			// A lower score is shown at once instead of counting down.
			if(nNumber < m_nCurScore)
			{
				SetScoreText(nNumber);
			}
            m_nTargetScore = nNumber;
            UpdateAnimScore(); 
        }
    }

    void UpdateAnimScore()
    {
        if (!m_bAnimScore)
        {
            return;
        }
        // The step is the largest of 10000, 1000, 100 or 10 not above the gap, else 1, so the
        // count never overshoots. For example, 0 to 2345 goes 1000, 2000, 2100, 2200, 2300, 2310
        // and so on up to 2340, then 2345.
        int nTmp = m_nTargetScore - m_nCurScore;
        int nStep = 1;
        if (nTmp / 10000 > 0)
        {
            nStep = 10000;
        }

        else if (nTmp / 1000 > 0)
        {
            nStep = 1000;
        }
		
		else if (nTmp / 100 > 0)
		{
			nStep = 100;
		}
		else if ( nTmp / 10 > 0) 
		{
			nStep = 10;
		}
        
        if (nTmp != 0)
        {
            if (nTmp > 0)
            {
                m_nCurScore += nStep;
            }
            else
            {
                m_nCurScore -= nStep;
            }
            SetScore(m_nCurScore);
        }

    }

    public void UseIcon(bool bUsed)
    {
        m_bUseIcon = bUsed;
    }

    public void SetScoreText(int nNumber)
    {
        m_nCurScore = m_nTargetScore = nNumber;

        SetScore(nNumber);
    }

    private void SetScore(int nNumber)
    {
        int N = 0, n = 0;

        int nOrg = nNumber;
        int nTmpNum = 1;
        int nBig = nNumber;

        // With an icon and a positive number, one slot is held back for the icon; the count is
        // restored at the end of this method.
        if (m_bUseIcon && nBig > 0)
        {
            m_nMaxScoreCount -= 1;
        }
        int nNum = 0;
        // For 345 the loop ends with nNum 4 and nTmpNum 1000, which the next step turns into place
        // value 100. For 0 or a negative number it ends with place value 0, so no digit slot is
        // filled.
        for (int i = 0; i <= m_nMaxScoreCount; i++)
        {
            nNum++;
            if (nOrg > 0)
            {
                nOrg = nOrg / 10;
                nTmpNum = nTmpNum * 10;
            }
            else
            {
                break;
            }
        }

        nTmpNum = nTmpNum / 10;
        if (!m_bUseIcon)
        {
            // Without an icon, nNum becomes the digit count; with one, the extra count stands for
            // the icon when centring.
            nNum = nNum - 1;
        }

        if (m_nScoreAligningType == ScoreAligningType.Center)
        {
            int nDiff = nNum - 1;
            base.transform.localPosition = new Vector3(m_vBasePos.x+m_fAligningStep*nDiff,m_vBasePos.y,m_vBasePos.z);
        }
        // Writes the most significant digit into the highest slot and moves down, hiding the
        // leftover slots. With 5 slots, 345 puts 3, 4 and 5 in slots 4, 3 and 2 and hides 1 and 0.
        for (; n < m_nMaxScoreCount; n++)
        {
            if (nTmpNum > 0)
            {
                if (nTmpNum >= 10)
                {
                    N = nNumber / nTmpNum;
                    nNumber = nNumber % nTmpNum;
                    nTmpNum /= 10;
                }
                else
                {
                    N = nNumber;
                    nTmpNum = 0;
                }

                m_lstScoreSprite[m_nMaxScoreCount - 1 - n].enabled = true;
                m_lstScoreSprite[m_nMaxScoreCount - 1 - n].spriteName = m_strScoreSPritName + N;
                m_lstScoreSprite[m_nMaxScoreCount - 1 - n].MakePixelPerfect();
            }
            else
            {
                m_lstScoreSprite[m_nMaxScoreCount - 1 - n].enabled = false;
            }
        }

        //Show Icon
        if (nBig > 0)
        {
            if (m_bUseIcon)
            {
                m_nMaxScoreCount++;
                m_lstScoreSprite[m_nMaxScoreCount - 1].enabled = true;
                m_lstScoreSprite[m_nMaxScoreCount - 1].spriteName = m_strIconName;
            }
        }
        else
        {
            // Zero shows a single 0 sprite and a negative number shows the miss sprite, both in
            // the highest slot.
            m_lstScoreSprite[m_nMaxScoreCount - 1].enabled = true;

            if (nBig == 0)
            {
                m_lstScoreSprite[m_nMaxScoreCount - 1].spriteName = m_strScoreSPritName + 0;
            }
            else if (nBig < 0)
            {
                m_lstScoreSprite[m_nMaxScoreCount - 1].spriteName = m_strMissName;
            }
            m_lstScoreSprite[m_nMaxScoreCount - 1].MakePixelPerfect();
        }
    }

    /// <summary>
    /// Fills slot 0 with the least significant digit first. Slots past the number's length are
    /// hidden unless ShowZero pads them with zeros, so 5 in two slots gives 5 in slot 0 and 0 in
    /// slot 1.
    /// </summary>
    public void SetTimeScore(int nNumber,bool ShowZero)
    {
        int N = 0, n = 0;
        
        int nOrg = nNumber;
        int nTmpNum = 1;
        int nBig = nNumber;

        int nNum = 0;
        for (int i = 0; i < m_nMaxScoreCount; i++)
        {
            if (nOrg > 0)
            {
                nOrg = nOrg / 10;
                nTmpNum *= 10;
                nNum++;
            }
            else
            {
                break;
            }
        }

        nTmpNum = 10;
        for (; n < m_nMaxScoreCount; n++)
        {
                N = nNumber % nTmpNum;
                nNumber /= nTmpNum;

                if (n < nNum || ShowZero)
                {
                    m_lstScoreSprite[n].enabled = true;
                    m_lstScoreSprite[n].spriteName = m_strScoreSPritName + N;
                    m_lstScoreSprite[n].MakePixelPerfect();
                }
                else
                {
                    m_lstScoreSprite[n].enabled = false;
                }
        }
    }

	// Update is called once per frame
	void Update ()
    {
		// Non-temporary objects drift along z by 0.1 units per second and are destroyed 0.5
		// seconds after Start.
		if(!m_bIsTemporary)
		{
			if(Time.time - m_fOldTime > m_fMaxLifeTime)
			{
				Destroy(gameObject);
			}
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z+(Time.deltaTime * 0.1f));
		}
        UpdateAnimScore();
	}

	public void SetPositon(Vector3 colliderPosition)
	{
		this.transform.position = colliderPosition;
		// Then steps 0.2 units back along the object's own forward axis.
		this.transform.Translate(  Vector3.forward * (-0.2f));
	}
}
