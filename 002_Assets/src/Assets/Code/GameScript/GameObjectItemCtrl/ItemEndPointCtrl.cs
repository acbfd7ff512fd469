/*
 * Goal item whose trigger ends the game with a win when a Player item reaches it during play in
 * Game mode.
 */
using UnityEngine;

public class ItemEndPointCtrl : ItemCtrlBase {
    protected override void ActiveItem(bool bActive)
    {
        base.ActiveItem(bActive);
        if (bActive)
        {
            // Stays a trigger during play, so the player enters it instead of bouncing off.
            GetComponent<Collider2D>().isTrigger = true;
        }
    }

    protected override bool IsCanEnter(Collider2D collision)
    {
        ItemCtrlBase clsItem = collision.GetComponent<ItemCtrlBase>();
        if (m_bPlay && clsItem && clsItem.m_clsItemType == ItemGameType.Player && GameManager.GetCurModel() == GameManager.Game_Type.Game)
        {
            GameObject.Find("UI Root/Camera/Anchor/GameMenu").GetComponent<GameMenu>().GameOver(true);
        }
        return base.IsCanEnter(collision);
    }
}
