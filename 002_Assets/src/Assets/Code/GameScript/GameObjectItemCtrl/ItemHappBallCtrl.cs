/*
 * Happy ball item that, during play, hides its own sprite and hands control to the child
 * HappyBallSwitcher, resetting it when play stops.
 */
using UnityEngine;

public class ItemHappBallCtrl : ItemGrooveCtrl {
    private HappyBallSwitcher m_clsHappyBallSwitcher;

    protected override void OnInit()
    {
        m_clsHappyBallSwitcher = transform.GetComponentInChildren<HappyBallSwitcher>();
        base.OnInit();
    }
    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        m_clsSpriteRenderer.enabled = !bActive;
        m_clsHappyBallSwitcher.SetActive(bActive);
    }
}
