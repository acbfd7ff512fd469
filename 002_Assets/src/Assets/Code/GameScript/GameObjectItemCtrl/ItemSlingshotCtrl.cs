/*
 * Slingshot item that, during play, enables its child SlingshotCtrl and hides its own sprite,
 * reversing both in edit mode.
 */
using UnityEngine;

public class ItemSlingshotCtrl : ItemCtrlBase {
    private SlingshotCtrl m_clsSlingshotCtrl;

    protected override void OnInit()
    {
        base.OnInit();
        m_clsSlingshotCtrl = transform.GetComponentInChildren<SlingshotCtrl>();

    }
    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        m_clsSlingshotCtrl.Enable(bActive);
        m_clsSpriteRenderer.enabled = !bActive;
    }
}
