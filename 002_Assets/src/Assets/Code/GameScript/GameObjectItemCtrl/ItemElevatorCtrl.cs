/*
 * Elevator item that shows a static AS_Elevator sprite in edit mode and swaps to the working
 * AI_Elevator child during play, resetting that child when play stops.
 */
using UnityEngine;

public class ItemElevatorCtrl : ItemCtrlBase {
    private ElevatorMachine m_clsElevator;
    private SpriteRenderer m_clsElevatorShow;
    private int m_nElevatorShowOrder;

    protected override void OnInit()
    {
        base.OnInit();
        m_clsElevator = transform.FindChild("AI_Elevator").GetComponent<ElevatorMachine>();
        m_clsElevatorShow = transform.FindChild("AS_Elevator").GetComponent<SpriteRenderer>();
    }
    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        m_clsElevator.gameObject.SetActive(bActive);
        m_clsElevatorShow.gameObject.SetActive(!bActive);
        if (bActive)
        {
            // Overrides the solid collider set by the base, so the root stays a trigger while the
            // machine runs.
            GetComponent<Collider2D>().isTrigger = true;
        }else
        {
            m_clsElevator.Reset();
        }
    }

    public override bool SetMove(bool bMove)
    {
        base.SetMove(bMove);
        if (bMove)
        {
            m_nElevatorShowOrder = m_clsElevatorShow.sortingOrder;
            m_clsElevatorShow.sortingOrder = Edit_Order + m_nElevatorShowOrder;
        }
        else
        {
            m_clsElevatorShow.sortingOrder = m_nElevatorShowOrder;
        }
        return m_bMove;
    }

    /// <summary>
    /// Copies the root's placement tint to the display sprite, so the green, red and white states
    /// also show on it.
    /// </summary>
    private void Update()
    {
        if (m_clsElevatorShow.color != m_clsSpriteRenderer.color)
        {
            m_clsElevatorShow.color = m_clsSpriteRenderer.color;
        }
    }
}
