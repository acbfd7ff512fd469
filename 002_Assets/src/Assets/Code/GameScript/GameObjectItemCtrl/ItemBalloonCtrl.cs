/*
 * Records each child sprite's sorting order at setup, raises those orders by Edit_Order while the
 * base SetMove returns true, and restores them when it returns false. Activation turns the item's
 * own collider off and the child BallAndWeightItem on, and deactivation does the reverse. OnInit
 * has to run first because it fills the arrays and references that the other methods use.
 */
using UnityEngine;

public class ItemBalloonCtrl : ItemCtrlBase {
    private SpriteRenderer[] m_lstSpriteRenderer;
    private int[] m_nOldOrderList;
    private BallAndWeightItem m_clsBallAndWeightItem;

    protected override void OnInit()
    {
        base.OnInit();
        m_lstSpriteRenderer = GetComponentsInChildren<SpriteRenderer>();
        m_nOldOrderList = new int[m_lstSpriteRenderer.Length];
        for (int i = 0; i < m_lstSpriteRenderer.Length; i++)
        {
            m_nOldOrderList[i] = m_lstSpriteRenderer[i].sortingOrder;
        }
        m_clsBallAndWeightItem = GetComponentInChildren<BallAndWeightItem>();
    }
    public override bool SetMove(bool bMove)
    {
        bool bResult = base.SetMove(bMove);
        m_clsSpriteRenderer.enabled = bResult;
        if (bResult)
        {
            for (int i = 0; i < m_lstSpriteRenderer.Length; i++)
            {
                // For example, a saved order of 3 with an Edit_Order of 10 draws at 13. The offset
                // is added to the saved value, so repeated true calls never stack.
                m_lstSpriteRenderer[i].sortingOrder = m_nOldOrderList[i] + Edit_Order;
                Debug.Log(m_nOldOrderList[i]);
            }
        }
        else
        {
            for (int i = 0; i < m_lstSpriteRenderer.Length; i++)
            {
                m_nOldOrderList[i] = m_lstSpriteRenderer[i].sortingOrder = m_nOldOrderList[i];
                Debug.Log(m_nOldOrderList[i]);
            }
        }
        return bResult;
    }

    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        m_clsCollider2D.enabled = !bActive;
        m_clsBallAndWeightItem.enabled = bActive;
        m_clsBallAndWeightItem.Active(bActive);
    }
}
