/*
 * On activation, turns the item's own collider off, enables the collider on the AIBox child and
 * passes the same flag to the child Matchstick. OnInit throws if there is no AIBox child.
 */
using UnityEngine;

public class ItemMatchCtrl : ItemCtrlBase {
    private Matchstick m_clsMatchstick;
    private Collider2D m_clsMatchBox;
    protected override void OnInit()
    {
        base.OnInit();
        m_clsMatchstick = GetComponentInChildren<Matchstick>();
        m_clsMatchBox = transform.FindChild("AIBox").GetComponent<Collider2D>();
    }
    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        m_clsCollider2D.enabled = !bActive;
        m_clsMatchBox.enabled = bActive;
        m_clsMatchstick.SetActive(bActive);
    }
}
