// Playing a stage through the example's Game scene: paths, screen points, placing items from the item list.
using System.Linq;
using UnityEngine;
using Type_ = ItemCtrlBase.ItemType;

public static class Stage
{
    /// <summary>
    /// This is the path prefix of the game menu's NGUI objects.
    /// </summary>
    public const string G = "UI Root/Camera/Anchor/GameMenu/";
    public const string NODE = "Root2D/DrawRoot/EventNodeManager";
    /// <summary>
    /// An item's icon is named "Icon_" plus its ItemType name.
    /// </summary>
    public const string GRID = G + "ItemEditorPanle/ItemListContainer/Panel/Grid/Icon_";

    // a new start of the game at stage n, past its start message (Editor mode)
    public static string Edit(int n, string dir = null, int seed = 0)
    {
        dir = Fresh.Start(dir, seed);
        GlobalClass.SetScenceID(n);
        Fresh.Run("scene Game", "click " + G + "GameMessageDialog/Resume_Game_Button");
        return dir;
    }

    // the screen point of a world point
    public static string At(float x, float y) { return (568 + 100 * x) + " " + (320 + 100 * y); }

    // presses the item's icon in the list and drags the new item to the world point
    public static ItemCtrlBase Place(Type_ eType, float x, float y)
    {
        // The press starts half a unit left of the target, so moving onto the target is a drag.
        Fresh.Run("down " + At(x - 0.5f, y) + " " + GRID + eType + "/DragButton", "move " + At(x, y), "up " + At(x, y));
        // A new item comes last among its type, and null is returned when none exists.
        return Item(eType);
    }

    // GameManager's begin ball, and the stage's own items (from its stage file)
    public static ItemCtrlBase Ball() { return Items().Single(i => i.m_clsItemType == ItemCtrlBase.ItemGameType.Player); }
    public static ItemCtrlBase[] Fixtures() { return Items().Where(i => i.m_clsItemType == ItemCtrlBase.ItemGameType.Obstacle).ToArray(); }

    // a conveyor under the begin ball, which carries it past the hole below
    public static ItemCtrlBase Divert()
    {
        Vector3 vBall = Pos(Ball());
        // The conveyor goes 0.6 below the ball's centre.
        return Place(Type_.AIConveyor, vBall.x, vBall.y - 0.6f);
    }

    /// <summary>
    /// Passing true includes inactive items.
    /// </summary>
    public static ItemCtrlBase[] Items() { return Fresh.Find(NODE).GetComponentsInChildren<ItemCtrlBase>(true); }
    public static ItemCtrlBase Item(Type_ eType) { return Items().LastOrDefault(i => i.m_clsItemCreatType == eType); }
    public static int Count(Type_ eType) { return int.Parse(Fresh.Find<UILabel>(GRID + eType + "/Count").text); }
    public static Vector3 Pos(Component c) { return c.transform.position; }
}
