/*
 * Raises every child sprite's sorting order by Edit_Order while the base SetMove returns true, and
 * otherwise restores the orders saved in OnInit. Activation turns the item's own collider off and
 * the child colliders on, and deactivation does the reverse.
 */
using UnityEngine;

public class ItemGrooveCtrl : ItemCtrlBase {
    private SpriteRenderer[] m_lstSpriteRenderer;
    private int[] m_nOldOrderList;

    private Collider2D[] m_clsCollider2DList;
    protected override void OnInit()
    {
        base.OnInit();
        m_lstSpriteRenderer = GetComponentsInChildren<SpriteRenderer>();
        m_nOldOrderList = new int[m_lstSpriteRenderer.Length];
        for(int i = 0;i < m_lstSpriteRenderer.Length; i++)
        {
            m_nOldOrderList[i] = m_lstSpriteRenderer[i].sortingOrder;
        }
        m_clsCollider2DList =transform.GetComponentsInChildren<Collider2D>();

    }

    public override bool SetMove(bool bMove)
    {
        bool bResult = base.SetMove(bMove);
        m_clsSpriteRenderer.enabled = bResult;
        if (bResult)
        {
            for (int i = 0;i < m_lstSpriteRenderer.Length; i++)
            {
                m_lstSpriteRenderer[i].sortingOrder = m_nOldOrderList[i] + Edit_Order;
            }
        }
        else
        {
            for (int i = 0; i < m_lstSpriteRenderer.Length; i++)
            {
                // Writes back the order saved in OnInit, so leaving move mode undoes the
                // Edit_Order offset.
                m_nOldOrderList[i] = m_lstSpriteRenderer[i].sortingOrder = m_nOldOrderList[i];
            }
        }
        return bResult;
    }

    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        m_clsCollider2D.enabled = !bActive;
        // The loop starts at index 1, so the first collider in the list keeps whatever state it
        // already had.
        for(int i = 1; i < m_clsCollider2DList.Length; i++)
        {
            m_clsCollider2DList[i].enabled = bActive;
        }
    }
}
