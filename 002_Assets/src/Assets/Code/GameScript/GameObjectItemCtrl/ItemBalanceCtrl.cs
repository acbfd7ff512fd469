/*
 * Balance item that, on top of the base play switch, swaps which child colliders are live and
 * resets its AIGear child when play stops.
 */
using UnityEngine;

public class ItemBalanceCtrl : ItemGrooveCtrl {
    private Rigidbody2D m_clsAIGear;
    private Collider2D[] m_clsColliderList;
    protected override void OnInit()
    {
        base.OnInit();
        m_clsAIGear = transform.FindChild("AIGear").GetComponent<Rigidbody2D>();
        m_clsColliderList = transform.GetComponentsInChildren<Collider2D>();
    }


    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        for (int i = 0; i < m_clsColliderList.Length; i++)
        {
            // GetComponentsInChildren lists the object's own components first, so index 0 is the
            // root collider when the root has one. That collider is on only in edit mode, and the
            // others only during play.
            if (i == 0)
            {
                m_clsColliderList[i].enabled = !bActive;
            }else
            {
                m_clsColliderList[i].enabled = bActive;
            }
        }
        if (!bActive)
        {
            m_clsAIGear.angularVelocity = 0;
            m_clsAIGear.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
    }
}
