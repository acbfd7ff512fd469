/*
 * Drives a switch that reacts to touches during play. It changes to its second sprite, turns its
 * collider solid, spawns one fire effect under the AnimNode child and hides the ball sprite. Awake
 * caches the children and must run before SetActive. The owning item calls SetActive with the play
 * state to enable the collider and re-arm the switch. Turning it off destroys the fire and shows
 * the ball again.
 */
using UnityEngine;

public class HappyBallSwitcher : MonoBehaviour {
    private SpriteRenderer m_clsSpriteRenderer;
    private Collider2D m_clsCollider2D;
    private bool m_bActive;
    private Transform m_clsFirePoint;
    public Transform m_clsFireAnimTamplate;
    private Transform m_clsFire;
    private SpriteRenderer m_clsHappyBallRenderer;
    /// <summary>
    /// Index 0 is the idle sprite and index 1 the triggered one, so both slots must be filled.
    /// </summary>
    public Sprite[] m_clsSwicherSpriteList = new Sprite[2];
    private void Awake()
    {
        m_clsSpriteRenderer = GetComponent<SpriteRenderer>();
        m_clsCollider2D = transform.GetComponent<Collider2D>();
        m_clsSpriteRenderer.sprite = m_clsSwicherSpriteList[0];
        m_clsFirePoint = transform.FindChild("AnimNode");
        m_clsHappyBallRenderer= transform.FindChild("ASHappyBall").GetComponent<SpriteRenderer>();
    }

    public void SetActive(bool bActive) {
        m_bActive = bActive;
        m_clsCollider2D.enabled = bActive;
        // Re-arms the trigger, because OnTrigger turns the collider solid after the first touch.
        m_clsCollider2D.isTrigger = true;
        m_clsSpriteRenderer.sprite = m_clsSwicherSpriteList[0];
        if (!m_bActive)
        {
            if (m_clsFire)
            {
                Destroy(m_clsFire.gameObject);
                m_clsFire = null;
            }
            m_clsHappyBallRenderer.enabled = true;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!m_bActive) return;

        // Touches from objects named exactly like this one are ignored.
        if (collision.transform.name != transform.name)
        {
            OnTrigger(collision);
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (!m_bActive) return;

        if (collision.transform.name != transform.name)
        {
            OnTrigger(collision);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (!m_bActive) return;

    }
    private void OnTrigger(Collider2D collision)
    {
        // Once the collider is solid, trigger callbacks stop until SetActive re-arms it.
        m_clsCollider2D.isTrigger = false;
        m_clsSpriteRenderer.sprite = m_clsSwicherSpriteList[1];

        if (m_clsFire == null)
        {
            // The fire is spawned only while none exists, so repeated stay callbacks create at
            // most one.
            m_clsFire = Instantiate(m_clsFireAnimTamplate, m_clsFirePoint.position, m_clsFirePoint.rotation);
            m_clsFire.parent = m_clsFirePoint;
            m_clsFire.localScale = new Vector3(1, 1, 1);
            m_clsHappyBallRenderer.enabled = false;
        }
    }
    }
