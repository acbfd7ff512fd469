/*
 * Paper board that pushpins can pin in edit mode. Pins register through AddPushPin and
 * DeletPushPin, which set the type to Normal_Paper and tint the board blue while any pins are
 * attached. When play starts, the pin count picks the physics: no pins leaves the board free, one
 * hinges it on that pin through the WheelJoint2D, and two or more make it kinematic.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 纸板
/// </summary>
public class ItemPaperBoardCtrl : ItemCtrlBase {

    private WheelJoint2D m_clsWheelJoint2D;

    protected List<Rigidbody2D> PushPinList = new List<Rigidbody2D>();

    protected override void OnInit()
    {
        base.OnInit();
        m_clsWheelJoint2D = GetComponent<WheelJoint2D>();
        m_clsWheelJoint2D.connectedBody = null;
    }

    /// <summary>
    /// A pin already in the list is ignored and returns false; a new pin returns true.
    /// </summary>
    public bool AddPushPin(Rigidbody2D clsTemp)
    {
        bool bHave = false;
        for(int i = 0;i < PushPinList.Count; i++)
        {
            if(clsTemp == PushPinList[i])
            {
                bHave = true;
                break;
            }
        }
        if (bHave == false)
        {
            PushPinList.Add(clsTemp);
            Debug.Log("AddPushPin :" + PushPinList.Count);

            m_clsItemType = ItemGameType.Normal_Paper;
            m_clsSpriteRenderer.color = new Color(Color.blue.r, Color.blue.g, Color.blue.b, m_fAlpha);
            return true;
        }
        return false;
    }

    public bool DeletPushPin(Rigidbody2D clsTemp)
    {
        bool bResult = PushPinList.Remove(clsTemp);
        Debug.Log("DeletPushPin :" + PushPinList.Count);
        // Only when the last pin leaves does the board go back to Normal and white.
        if (PushPinList.Count <= 0)
        {
            m_clsItemType = ItemGameType.Normal;
            m_clsSpriteRenderer.color = Color.white;
        }
        return bResult;
    }

    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        if (bActive)
        {
            m_clsSpriteRenderer.color = Color.white;
        }else
        {
            if(PushPinList.Count > 0)
            {
                m_clsSpriteRenderer.color = new Color(Color.blue.r, Color.blue.g, Color.blue.b, m_fAlpha);
            }
        }
        int nCount = PushPinList.Count;
        if (bActive)//演示模式
        {
            if(nCount <= 0)
            {
                m_clsWheelJoint2D.connectedBody = null;
            }else if(nCount == 1)
            {
                m_clsWheelJoint2D.connectedBody = PushPinList[0];
                // The anchor is in the board's local units, so the world offset is divided by the
                // x scale. For example, a pin at (3,1) with the board at (1,1) and scale 2 gives
                // an anchor of (1,0).
                Vector2 vTemp = PushPinList[0].transform.position - transform.position;
                float fTemp = 1 / transform.lossyScale.x;
                vTemp *= fTemp;
                m_clsWheelJoint2D.anchor = vTemp;
            } else if(nCount > 1)
            {
                m_clsRigidbody2D.isKinematic = true;
            }
        }
        else//编辑模式
        {
            // Editing always undoes both the kinematic lock and the hinge.
            m_clsRigidbody2D.isKinematic = false;
            m_clsWheelJoint2D.connectedBody = null;
        }

       
    }
}
