/*
 * Shows a rotation handle over one selected item and rotates that item by making it a child of the
 * handle. SetTarget moves the handle onto the new item and hands any previous item back to the
 * handle's parent. BeginRotate and EndRotate bracket a drag and assume a target is set. Whether
 * the handle can be released is decided by its target.
 */
using UnityEngine;

public class RotateArrowCtrl : ItemCtrlBase
{
    private ItemCtrlBase m_clsRotateTarget;
    private PolygonCollider2D m_clsPolygonCollider2D;
    protected override void OnInit()
    {
        base.OnInit();
        m_clsPolygonCollider2D = GetComponent<PolygonCollider2D>();
    }
    public void SetTarget(ItemCtrlBase clsRotateTarget)
    {
        // Selecting the current target again does nothing, so the handle is not snapped back to
        // zero rotation mid-use.
        if (clsRotateTarget == m_clsRotateTarget)
            return;
        if (clsRotateTarget)
        {
            if (m_clsRotateTarget)
            {
                m_clsRotateTarget.transform.parent = transform.parent;
                m_clsRotateTarget = null;
            }
            transform.position = clsRotateTarget.transform.position;
            // The handle is reset to zero rotation before parenting, so the item keeps its own
            // angle as a child.
            transform.rotation = Quaternion.Euler(Vector3.zero);
            m_clsSpriteRenderer.enabled = true;
            m_clsPolygonCollider2D.enabled = true;
            clsRotateTarget.transform.parent = transform;
            m_clsRotateTarget = clsRotateTarget;
        }
        else
        {
            // Passing null hides and disables the handle and detaches any held item.
            m_clsSpriteRenderer.enabled = false;
            m_clsPolygonCollider2D.enabled = false;
            if (m_clsRotateTarget)
            {
                m_clsRotateTarget.transform.parent = transform.parent;
                m_clsRotateTarget = null;
            }
        }
    }
    public void BeginRotate()
    {
        m_clsRotateTarget.SetMove(true);
        // The handle's collider is off during a drag and back on in EndRotate.
        m_clsPolygonCollider2D.enabled = false;
        m_clsRotateTarget.SetCanRelease(true);
    }
    public void EndRotate()
    {
        m_clsRotateTarget.SetMove(false);
        m_clsPolygonCollider2D.enabled = true;
    }
    public override bool IsCanRelease()
    {
        Debug.Log("IsCanRelease:" + m_clsRotateTarget.IsCanRelease());
        return m_clsRotateTarget.IsCanRelease();
    }
    public ItemCtrlBase GetTarget()
    {
        return m_clsRotateTarget;
    }
}
