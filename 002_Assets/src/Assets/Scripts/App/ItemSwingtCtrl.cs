/*
 * Builds a swinging basket item that is frozen in its starting pose while the item is inactive and
 * hangs from a spawned nail while it is active. ActiveItem from the base class flips its flag into
 * Active, so an inactive item means edit mode. Going live clones the nail template at the Rot_Node
 * child and links it through the WheelJoint2D. Going back to edit destroys that nail so the next
 * activation starts fresh.
 */
using UnityEngine;

public class ItemSwingtCtrl : ItemCtrlBase
{
    private PolygonCollider2D m_clsPolygonCollider2D;
    private Rigidbody2D m_clsBasket;
    private Transform m_clsRot_Node;
    public Rigidbody2D m_clsNalsTmp;
    private Rigidbody2D m_clsNals;
    private WheelJoint2D m_clsWheelJoint2D;
    protected override void OnInit()
    {
        base.OnInit();
        m_clsPolygonCollider2D = GetComponent<PolygonCollider2D>();
        m_clsBasket = GetComponent<Rigidbody2D>();
        m_clsWheelJoint2D = GetComponent<WheelJoint2D>();
        m_clsRot_Node = transform.FindChild("Rot_Node");
    }
    /// <summary>
    /// The flag is inverted: ActiveItem(true) means play, so Active receives false and runs the
    /// physics branch.
    /// </summary>
    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        Active(!bActive);
    }

    private void Active(bool bEdit)
    {
        if (bEdit)
        {
            m_clsBasket.isKinematic = true;
            // m_vBronRot comes from the base class and restores the basket's starting angle after
            // it has swung.
            m_clsBasket.transform.localEulerAngles = m_vBronRot;
            if (m_clsNals)
            {
                Destroy(m_clsNals.gameObject);
                m_clsNals = null;
            }
        }
        else
        {
            m_clsBasket.isKinematic = false;

            // The null check keeps repeated activations from stacking extra nails and joints.
            if (m_clsNals == null)
            {
                m_clsNals = Instantiate(m_clsNalsTmp, m_clsRot_Node.position, m_clsRot_Node.rotation);
                // Parenting to the item's parent, not to the item, keeps the nail from moving
                // along with the basket it anchors.
                m_clsNals.transform.parent = this.transform.parent;
                m_clsWheelJoint2D.connectedBody = m_clsNals;
            }
        }
    }
}
