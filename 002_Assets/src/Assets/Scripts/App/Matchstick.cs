/*
 * Drives a matchstick that sits still as a trigger until something touches it, then drops under
 * gravity and spawns a flame. SetActive resets it to the resting state and, when turned on,
 * records the pose to return to. Trigger callbacks only act while active and funnel into
 * OnTrigger, which does the ignition once. Turning it off after a play run puts it back and
 * removes the flame.
 */
using UnityEngine;

public class Matchstick : MonoBehaviour {
    private Rigidbody2D m_clsRigidbody2D;
    private Collider2D m_clsCollider2D;


    /// <summary>
    /// Starting pose captured on activation and restored on deactivation.
    /// </summary>
    protected Vector3 m_vBronPos;
    protected Vector3 m_vBronRot;
    private bool m_bActive;
    public Transform m_clsAIBox;
    private Transform m_clsFirePoint;
    public Transform m_clsFireAnimTamplate;
    private Transform m_clsFire;
    public SpriteRenderer m_clsMatchstickHead;

    void Awake()
    {
        m_clsRigidbody2D = transform.GetComponent<Rigidbody2D>();
        m_clsCollider2D = transform.GetComponent<Collider2D>();
        m_clsFirePoint = transform.FindChild("FirePoint");
    }

    /// <summary>
    /// Both branches first reset to kinematic, gravity-free, still, trigger collider and visible
    /// head, so ignition is always undone.
    /// </summary>
    public void SetActive(bool bActive)
    {
        m_clsRigidbody2D.isKinematic = true;
        m_clsRigidbody2D.gravityScale = 0;
        m_clsCollider2D.enabled = bActive;
        m_bActive = bActive;
        m_clsRigidbody2D.velocity = Vector2.zero;
        m_clsRigidbody2D.angularVelocity = 0;
        m_clsCollider2D.isTrigger = true;
        m_clsMatchstickHead.enabled = true;
        if (bActive)
        {
            // The pose is recorded at activation, so moving it while inactive changes where it
            // will reset to.
            m_vBronPos = m_clsRigidbody2D.transform.localPosition;
            m_vBronRot = m_clsRigidbody2D.transform.localEulerAngles;
        }
        else
        {
            // Restoring only happens once a game has been played; before that the recorded pose
            // may not be set.
            if (ItemCtrlBase.m_sIsPlayGameOnce)
            {
                m_clsRigidbody2D.transform.localPosition = m_vBronPos;
                m_clsRigidbody2D.transform.localEulerAngles = m_vBronRot;
                if (m_clsFire)
                {
                    Destroy(m_clsFire.gameObject);
                    m_clsFire = null;
                }
            }
           
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!m_bActive)
            return;
        // Colliders sharing this object's name, such as other copies of the same prefab, are
        // ignored.
        if (collision.transform.name != transform.name)
        {
            Debug.Log(collision.transform.name + "  OnTriggerStay2D  " + transform.name);
            OnTrigger(collision);
        }
    }
    /// <summary>
    /// Stay also ignites, so an object already overlapping when the match becomes active still
    /// triggers it.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (!m_bActive)
            return;
        if (collision.transform.name != transform.name)
        {
            OnTrigger(collision);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (!m_bActive)
            return;

    }
    void OnTrigger(Collider2D collision)
    {
        // The AI box is the one collider that never ignites the match.
        if (collision.transform != m_clsAIBox)
        {
            m_clsRigidbody2D.isKinematic = false;
            m_clsRigidbody2D.gravityScale = 1;
            m_clsCollider2D.isTrigger = false;
            m_clsMatchstickHead.enabled = false;
            // Stay fires every physics step, so the null check keeps a single flame; SetActive
            // clears it for the next run.
            if (m_clsFire == null)
            {
                m_clsFire = Instantiate(m_clsFireAnimTamplate, m_clsFirePoint.position, m_clsFirePoint.rotation);
                m_clsFire.parent = m_clsFirePoint;
                m_clsFire.localScale = new Vector3(1, 1, 1);
            }
        }
        
    }
}
