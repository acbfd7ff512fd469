/*
 * Each frame, zeroes the 2D body's velocity while its local y lies outside m_fMinY to m_fMaxY.
 */
using UnityEngine;

public class BalanceCtrl : MonoBehaviour 
{
	public float m_fMinY = -1.28f;
	public float m_fMaxY = 0.30f;
	
	void Update () 
	{
		// Position is left as is; only motion stops.
		if(GetComponent<Rigidbody2D>().transform.localPosition.y < m_fMinY)
		{
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			Debug.Log("BalanceCtrl:" + Vector2.zero);
		}		
		
		if(GetComponent<Rigidbody2D>().transform.localPosition.y > m_fMaxY)
		{
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			Debug.Log("BalanceCtrl:" + Vector2.zero);
		}  
	}
}
