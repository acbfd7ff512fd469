/*
 * Conveyor item that turns its ConveyorBelt children and box colliders on only during play.
 */
using UnityEngine;

public class ItemConveyorCtrl : ItemCtrlBase {
    private ConveyorBelt[] m_lstConveyorBeltList;
    private BoxCollider2D[] m_lstBoxCollider2DList;

    protected override void OnInit()
    {
        base.OnInit();
        m_lstConveyorBeltList = GetComponentsInChildren<ConveyorBelt>();
        m_lstBoxCollider2DList = GetComponentsInChildren<BoxCollider2D>();
    }
    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);

        // Belts and box colliders are paired by index, so there must be at least as many box
        // colliders as belts.
        for (int i = 0; i < m_lstConveyorBeltList.Length; i++)
        {
            m_lstConveyorBeltList[i].enabled = bActive;
            m_lstBoxCollider2DList[i].enabled = bActive;
        }
    }
}
