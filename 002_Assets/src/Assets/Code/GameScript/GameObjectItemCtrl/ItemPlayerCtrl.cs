/*
 * Player item that uses the base play and edit switching unchanged.
 */
using UnityEngine;

public class ItemPlayerCtrl : ItemCtrlBase {
    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
    }
}
