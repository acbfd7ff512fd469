/*
 * Keeps a balloon body on this object and a weight on its child AIWeight frozen in place until
 * armed, then hands both to physics when something touches the balloon. Active arms or disarms the
 * item, and ReleaseItem switches between the held and released states. Disarming always restores
 * the held layout from the positions cached in Awake.
 */
using UnityEngine;

public class BallAndWeightItem : MonoBehaviour
{
	private Rigidbody2D m_clsBalloon;
	private Rigidbody2D m_clsWeight;

	private Collider2D m_clsWeightCollider2D;
	private PolygonCollider2D m_clsBalloonCollider2D;

	private bool m_bIsActive;

	private Vector3 m_vBornPosWeight;
	private Vector3 m_vBornPosBalloon;

	void Awake() 
	{
		m_clsBalloon = transform.GetComponent<Rigidbody2D>();
		m_clsBalloonCollider2D = m_clsBalloon.GetComponent<PolygonCollider2D>();
		m_vBornPosBalloon = m_clsBalloon.transform.localPosition;

		m_clsWeight = transform.FindChild("AIWeight").GetComponent<Rigidbody2D>();
		m_clsWeightCollider2D = m_clsWeight.GetComponent<Collider2D>();
		m_vBornPosWeight = m_clsWeight.transform.localPosition;
		
		// Awake leaves the item held and disarmed, so the balloon trigger stays off until
		// Active(true) is called.
		ReleaseItem(false);

		Active(false);
	}

	void ReleaseItem(bool bRelease)
	{
		if(bRelease)
		{    
			m_clsWeight.isKinematic = false;
            m_clsBalloon.isKinematic = false;
            
			m_clsBalloonCollider2D.enabled = false;
			m_clsWeightCollider2D.enabled = true;

			// Reparenting the weight to this object's parent lets it fall on its own instead of
			// moving with the balloon.
			m_clsWeight.transform.parent = transform.parent;
		}
		else
		{
			m_clsBalloon.isKinematic = true;
			m_clsWeight.isKinematic = true;
           
			m_clsWeightCollider2D.enabled = false;

			// The weight goes back under this object before its cached local position is restored,
			// so that position applies in the right space.
			m_clsWeight.transform.parent = transform;
			m_clsBalloon.transform.localPosition = m_vBornPosBalloon;
			m_clsWeight.transform.localPosition = m_vBornPosWeight;
			m_clsWeight.transform.localEulerAngles = Vector3.zero;
		}

	}

	public void Active(bool bActive)
	{
		m_bIsActive = bActive;  

		m_clsBalloonCollider2D.enabled = m_bIsActive;

		if(!bActive)
		{
			ReleaseItem(false);
		}
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.B))
		{
			Active(true); 
		}
	}

	//    /////CollisionCtrl//////////
	void OnTriggerEnter2D( Collider2D collision )
	{
		if(!m_bIsActive)
		{
			return;
		}
		
		Debug.Log("OnTriggerEnter2D:" + collision.name);

		// Any collider other than the weight releases the item.
		if(collision.transform != m_clsWeight.transform)
		{
			ReleaseItem(true);
		}
	}
	
	void OnTriggerStay2D( Collider2D collision )
	{
	}
	
	void OnTriggerExit2D( Collider2D collision )
	{
	}
}
