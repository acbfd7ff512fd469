/*
 * Keeps a water wheel's gear in step with its item's active state. On deactivation it also returns
 * the gear to a fixed rest pose. OnInit must run before ActiveItem, since ActiveItem uses the
 * cached components.
 */
using UnityEngine;

public class ItemWaterWheelCtrl : ItemGrooveCtrl
{
    private Rigidbody2D m_clsAIGear;
    private PolygonCollider2D m_clsPolygonCollider2D;
    protected override void OnInit()
    {
        base.OnInit();
        m_clsAIGear = transform.FindChild("AIGear").GetComponent<Rigidbody2D>();
        m_clsPolygonCollider2D = m_clsAIGear.GetComponent<PolygonCollider2D>();
    }
    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        m_clsPolygonCollider2D.enabled = bActive;
        // Stopping the spin and resetting rotation and offset means the wheel always restarts from
        // the same rest pose when reactivated.
        if (!bActive)
        {
            m_clsAIGear.angularVelocity = 0;
            m_clsAIGear.transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_clsAIGear.transform.localPosition = new Vector3(0, 0.1170001f, 0);
        }
    }
}
