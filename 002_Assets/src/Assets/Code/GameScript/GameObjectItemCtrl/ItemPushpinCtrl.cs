/*
 * Pushpin item that, in edit mode, attaches itself to any PaperBoard-tagged collider it overlaps
 * and detaches when that collider leaves.
 */
using UnityEngine;

public class ItemPushpinCtrl : ItemCtrlBase {
    ItemPaperBoardCtrl m_clsItemPaperBoardCtrl;


    protected override void OnInit()
    {
        m_clsRigidbody2D = transform.GetComponent<Rigidbody2D>();
        base.OnInit();
    }

    protected override bool IsCanEnter(Collider2D collision)
    {
        if (m_bPlay)
            return base.IsCanEnter(collision);

        // Overlapping a board counts as allowed, so the pin stays green and releasable while it is
        // registered.
        if (collision.tag == "PaperBoard")
        {
            m_clsItemPaperBoardCtrl = collision.GetComponent<ItemPaperBoardCtrl>();
            m_clsItemPaperBoardCtrl.AddPushPin(m_clsRigidbody2D);
            return true;
        }
        return false;
    }

    protected override bool IsCanExit(Collider2D collision)
    {
        if (m_bPlay)
            return base.IsCanExit(collision);

        if (collision.tag == "PaperBoard")
        {
            m_clsItemPaperBoardCtrl = collision.GetComponent<ItemPaperBoardCtrl>();
            m_clsItemPaperBoardCtrl.DeletPushPin(m_clsRigidbody2D);
            m_clsItemPaperBoardCtrl = null;
        }
        return true;
    }

    /// <summary>
    /// While the pin is attached to a board, its collider stays a trigger after the drag ends, so
    /// it keeps overlapping the board instead of colliding with it.
    /// </summary>
    public override bool SetMove(bool bMove)
    {
        bool bResult = base.SetMove(bMove);
        if (m_clsItemPaperBoardCtrl)
        {
            m_clsCollider2D.isTrigger = true;
        }
        return bResult;
        
    }
}
