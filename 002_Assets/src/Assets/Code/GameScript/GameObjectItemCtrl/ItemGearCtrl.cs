/*
 * Gear item that runs its GearsMachine only during play and zeroes its rotation otherwise.
 */
using UnityEngine;

public class ItemGearCtrl : ItemCtrlBase {
    private GearsMachine m_clsGearsMachine;
    protected override void OnInit()
    {
        base.OnInit();
        m_clsGearsMachine = GetComponent<GearsMachine>();
        // Puts the gear into its stopped state right after the base Init has cached the rigidbody.
        ActiveItem(false);
    }
    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        m_clsGearsMachine.enabled = bActive;
        if (!bActive)
        {
            m_clsGearsMachine.transform.localEulerAngles = Vector3.zero;
        }
    }
}
