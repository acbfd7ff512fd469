/*
 * While the game is in Game mode, pushes any Rigidbody2D inside this trigger from m_vStartPos
 * toward m_vEndPos and caps its speed.
 */
using UnityEngine;

public class ConveyorBelt : MonoBehaviour 
{ 
	public Transform m_vStartPos; 
	public Transform m_vEndPos;

	private float m_fMaxmagnitude = 0.35f;

    private Vector2 m_vShowDir = new Vector3(0,0);

	void OnTriggerEnter2D( Collider2D collision ) 
	{
	}
	
	void OnTriggerStay2D( Collider2D collision ) 
	{
		if (GameManager.GetCurModel() != GameManager.Game_Type.Game)
		{
			Debug.Log(transform.name +"  OnTriggerStay2D "+GameManager.GetCurModel() );
			return;
		}
		Rigidbody2D clsRigidbody2D = collision.GetComponent<Rigidbody2D>();
	    if (clsRigidbody2D == null )
		{
            return;
		}
		// The force scales with mass; for example, a mass of 0.02 gives 0.02 / 0.01 × 0.35 = 0.7.
		// The same 0.35 then caps the speed below.
		float fValue = clsRigidbody2D.mass / 0.01f * m_fMaxmagnitude;
     
        Debug.Log(transform.name +"  OnTriggerStay2D");
		m_vShowDir = m_vEndPos.position - m_vStartPos.position;
        clsRigidbody2D.AddForce(m_vShowDir.normalized * fValue, ForceMode2D.Force);

		if(clsRigidbody2D.velocity.magnitude > m_fMaxmagnitude)
		{
			clsRigidbody2D.velocity = clsRigidbody2D.velocity.normalized * m_fMaxmagnitude;
		}
	}
}
