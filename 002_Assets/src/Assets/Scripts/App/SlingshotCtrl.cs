/*
 * Pushes bodies that reach the slingshot toward the m_clsTargetDir marker while it is enabled.
 * Enable switches the marker, the box collider and the flag together. OnItemEnter applies a force
 * toward the marker and caps the body's speed.
 */
using UnityEngine;

public class SlingshotCtrl : MonoBehaviour
{
    public Transform m_clsTargetDir;
    private Rigidbody2D m_clsRigidbody2D;
    private BoxCollider2D m_clsBoxCollider2D;
    /// <summary>
    /// Used both as the force size and as the speed cap.
    /// </summary>
    public float m_fMaxmagnitude = 20.2f;
    private bool m_bEnble;
    private Vector2 m_vShowDir = new Vector3(0, 0, 0);
    void Awake()
    {
        m_clsRigidbody2D = transform.GetComponent<Rigidbody2D>();
        m_clsBoxCollider2D = transform.GetComponent<BoxCollider2D>();
    }
    void Update()
    {
        
    }
    void OnItemEnter(Collider2D collision)
    {
        if (!m_bEnble)
            return;
        // Only bodies with a Rigidbody2D are pushed, and the slingshot and its parent are skipped.
        if (collision.GetComponent<Rigidbody2D>() && collision.transform != transform.parent && collision.transform != transform)
        {
            // Stored as Vector2, so the Z difference is dropped.
            m_vShowDir = m_clsTargetDir.position - transform.position;
            collision.GetComponent<Rigidbody2D>().AddForce(m_vShowDir.normalized * m_fMaxmagnitude, ForceMode2D.Force);
            // The cap only lowers speed: a body at 30 is scaled to 20.2 in the same direction, and
            // one at 10 is untouched.
            if (collision.GetComponent<Rigidbody2D>().velocity.magnitude > m_fMaxmagnitude)
            {
                collision.GetComponent<Rigidbody2D>().velocity = collision.GetComponent<Rigidbody2D>().velocity.normalized * m_fMaxmagnitude;
            }
        }
    }
    public void Enable(bool bEnable)
    {
        m_clsTargetDir.gameObject.SetActive(bEnable);
        m_clsBoxCollider2D.enabled = bEnable;
        m_bEnble = bEnable;
    }
}
