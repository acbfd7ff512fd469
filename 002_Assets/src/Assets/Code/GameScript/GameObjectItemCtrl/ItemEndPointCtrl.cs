using UnityEngine;

public class ItemEndPointCtrl : ItemCtrlBase {
    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        if (bActive)
        {
            GetComponent<Collider2D>().isTrigger = true;
        }
    }
}
