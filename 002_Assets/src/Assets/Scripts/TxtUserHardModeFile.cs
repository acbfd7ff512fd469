/// <summary>
/// Holds hard-mode progress in static fields: a cached total, the highest unlocked stage, a
/// charge-unlock flag and one score for each of 20 stages. DataToString copies them into the flat
/// m_lstFileData list at index 0 total, 1 unlock ID, 2 flag and 3 to 22 the stage scores, and
/// StringToData parses the same layout back; both skip an empty list. Callers reach the values
/// through static accessors that take 1-based stage numbers.
/// </summary>
public class TxtUserHardModeFile : BaseDataFile
{

	public const int g_nChargeUnLock = 6;

	static private int m_nMyScores = 0;

	static private int[] m_lstScoresList = new int[20];

	static private int m_nCurUnLockID = 1;

	static private bool m_bIsChargeUnLock = false;

	#region BaseDataFile
	protected override void InitData()
	{
		m_strDefualtFileName = "UserHard.txt";
		SETTING_DATA_MAX_VARIABLE = 4 + m_lstScoresList.Length;
		
		m_nMyScores = 0;
		m_nCurUnLockID = 1;
		m_bIsChargeUnLock = false;
		
		for(int i = 0;i < m_lstScoresList.Length;i++)
		{
			m_lstScoresList[i] = 0;
		}
	}

	protected override bool DataToString()
	{
		if( m_lstFileData.Count > 0 )
		{
			m_lstFileData[0] = m_nMyScores;
			m_lstFileData[1] = m_nCurUnLockID;
			m_lstFileData[2] = m_bIsChargeUnLock;

			int nIndex = 3;
			for(int i = 0;i < m_lstScoresList.Length;i++)
			{
				m_lstFileData[nIndex + i] = m_lstScoresList[i];
			}

			return true;
		}
		
		return false;
	}

	protected override void StringToData()
	{
		if( m_lstFileData.Count > 0 )
		{
			// Each entry is parsed from its ToString text, so a malformed value throws
			// FormatException.
			m_nMyScores = int.Parse(m_lstFileData[0].ToString());
			m_nCurUnLockID = int.Parse(m_lstFileData[1].ToString());
			m_bIsChargeUnLock = bool.Parse(m_lstFileData[2].ToString());

			int nIndex = 3;
			for(int i = 0;i < m_lstScoresList.Length;i++)
			{
				m_lstScoresList[i] = int.Parse(m_lstFileData[nIndex + i].ToString());
			}
		}
	}
	#endregion

	static public int GetUserTotalScores()
	{
		// The sum is recomputed over every stage and cached, and that cached value is what
		// DataToString saves at index 0.
		m_nMyScores = 0;
		for(int i = 0;i < m_lstScoresList.Length;i++)
		{
			m_nMyScores += m_lstScoresList[i];
		}

		return m_nMyScores;
	}

	static public void SetCurStageScores(int nStage,int nScore)
	{
		// Stage 1 maps to index 0 and stage 20 to index 19; 0 or 21 throws
		// IndexOutOfRangeException.
		m_lstScoresList[nStage - 1] = nScore;
	}

	static public int GetCurStageScores(int nStage)
	{
		return m_lstScoresList[nStage - 1];
	}

	static public void SetUnLockID(int nStage)
	{
		m_nCurUnLockID = nStage;
	}

	static public int GetUnLockID()
	{
		return m_nCurUnLockID;
	}

	static public void ChargeUnLock(bool bUnlock)
	{
		m_bIsChargeUnLock = bUnlock;
	}

	static public bool IsChargeUnLock()
	{
		return m_bIsChargeUnLock;
	}

	static public int GetMaxStage()
	{
		return m_lstScoresList.Length;
	}
}
