/*
 * A background item that can always be released and turns its collider into a trigger whenever its
 * move state is set.
 */
using UnityEngine;

public class DrawBGCtrl : ItemCtrlBase 
{

    public override bool IsCanRelease()
    {
        return true;
    }

    /// <summary>
    /// 设置移动状态
    /// </summary>
    /// <param name="bMove"></param>
    public override bool SetMove(bool bMove)
    {
        bool bResult = base.SetMove(bMove);
        m_clsCollider2D.isTrigger = true;
        return bResult;
    }
}
