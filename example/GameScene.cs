// The Game scene and its prefabs: one prefab per item type that a stage file, the item list or GameManager's
// begin and end lists name, with the children and components its code looks up.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;
using Type_ = ItemCtrlBase.ItemType;
using Game_ = ItemCtrlBase.ItemGameType;

internal static partial class Scenes
{
    /// <summary>
    /// Layer number given to the background; every other object made here keeps Unity's default
    /// layer 0.
    /// </summary>
    private const int BG_LAYER = 8;

    // what the item list (and the in-game shop) offers
    private static readonly Type_[] LIST_ITEMS =
    {
        Type_.AI_Batten, Type_.AI_Dominoes_1, Type_.AI_Dominoes_2, Type_.AI_Dominoes_3, Type_.AI_Elevator, Type_.AI_IronPlate,
        Type_.AI_PaperBoard, Type_.AIBalance, Type_.AIBalloon, Type_.AIBasket, Type_.AIBottle, Type_.AICanister, Type_.AIConveyor,
        Type_.AIGears_Anticlockwise, Type_.AIGears_Clockwise, Type_.AIGroove, Type_.AIPushpin, Type_.AISeesaw, Type_.AISwing,
        Type_.AITaper, Type_.AIWaterWheel, Type_.AIWeight, Type_.AS_Slingshot, Type_.ASBowl, Type_.AIConveyor_Anticlockwise,
    };

    /// <summary>
    /// Builds the whole Game scene: sound lists, camera, item prefabs, the board with its
    /// controllers, the NGUI menus and the UGUI shop, pause and clearance panels. The prefabs are
    /// made first because the controllers and the item list refer to them.
    /// </summary>
    private static void Game()
    {
        Lgg lgg = Languages();
        GameObject effects;
        Sounds(out effects);
        MainCamera(typeof(usegoogle));
        // These are the templates: the begin and end lists, the ScenceRecorder and the list icons
        // all point into this one array.
        Transform[] items = ItemPrefabs();

        GameObject draw = Go("DrawRoot", lgg.gameObject);
        // Because it has a script, Piece gives the 30 by 20 background a Rigidbody2D, which is
        // made kinematic below so that gravity does not move it.
        GameObject bg = Piece("AIScaleAndMoveBG", Go("CartoonShow_BG", draw), typeof(DrawBGCtrl), 30, 20, false, "Ui_beijing");
        bg.layer = BG_LAYER;
        // -50 draws it behind the items; the rotate arrow uses 50 to draw above them.
        bg.Get<SpriteRenderer>().sortingOrder = -50;
        bg.Get<Rigidbody2D>().isKinematic = true;
        bg.Get<DrawBGCtrl>().m_clsItemType = Game_.BG_Button;
        // the edges of the board: nothing is placed over them
        GameObject box = Go("BB_box", draw);
        // With no script a piece is only a sprite and a box, with no body, and its art falls back
        // to its name, e.g. "Left" and "JP_Left". The 8-high sides sit at x ±6.2, and the 14-wide
        // top and bottom at y ±3.7 span across them.
        Piece("Left", box, null, 1, 8, false).At(-6.2f, 0);
        Piece("Right", box, null, 1, 8, false).At(6.2f, 0);
        Piece("Top", box, null, 14, 1, false).At(0, 3.7f);
        Piece("Bottom", box, null, 14, 1, false).At(0, -3.7f);

        // All five scene controllers sit on this one object.
        GameObject node = Go("EventNodeManager", draw, typeof(GameManager), typeof(FingerEvent), typeof(ScenceRecorder), typeof(MapManager), typeof(StageRecorder));
        // A PolygonCollider2D replaces Piece's default box here.
        GameObject arrow = Piece("AIRotateArrow", node, typeof(RotateArrowCtrl), 1.6f, 1.6f, false, "Ui_xuanzhuan", typeof(PolygonCollider2D));
        arrow.Get<SpriteRenderer>().sortingOrder = 50;
        arrow.Get<Rigidbody2D>().isKinematic = true;
        // it waits without a target: hidden and out of touch
        arrow.Get<SpriteRenderer>().enabled = false;
        arrow.Get<Collider2D>().enabled = false;
        // Both the game type and the creation type are set by hand, as Item does for real items.
        arrow.Get<RotateArrowCtrl>().m_clsItemType = Game_.RotateArrow;
        arrow.Get<RotateArrowCtrl>().m_clsItemCreatType = Type_.RotateArrow;
        GameManager manager = node.Get<GameManager>();
        // Blue, then red: the two player balls, looked up by casting each type to its array index.
        manager.m_lstBeginItemList = new[] { Ctrl(items[(int)Type_.AI_Ball_Bule]), Ctrl(items[(int)Type_.AI_Ball_Red]) };
        manager.m_lstEndItemList = new ItemCtrlBase[8];
        // Takes the eight slots upward from AI_End_Item_Hole's index, which must stay below 36; of
        // those, slots without a prefab give null through Ctrl.
        for (int i = 0; i < 8; i++) manager.m_lstEndItemList[i] = Ctrl(items[(int)Type_.AI_End_Item_Hole + i]);
        // Both sounds sit under AudioEffectList, so its AudioManager sets their volume.
        node.Get<FingerEvent>().m_AudioClip = Sound("CreateSound", effects);
        node.Get<FingerEvent>().m_CancelAudioClip = Sound("CancelSound", effects);
        // ConvertAll keeps the indexes, so entry n is the template of item type n and the gaps
        // stay null.
        node.Get<ScenceRecorder>().m_lstItemListTemplate = Array.ConvertAll(items, Ctrl);
        // the stage's fixtures: their own copies of the prefabs, typed Obstacle
        Transform[] fixtures = ItemPrefabs();
        // Gaps in the 36-slot array are skipped; the first call's array is a different set of
        // objects, so its types stay as Item set them.
        foreach (Transform fixture in fixtures) if (fixture != null) Ctrl(fixture).m_clsItemType = Game_.Obstacle;
        node.Get<MapManager>().m_ItemPrebList = fixtures;
        TextAsset[] stages = new TextAsset[20];
        // Twenty stage files: i = 0 reads Stages/Stage1.txt under Application.dataPath, and i = 19
        // reads Stages/Stage20.txt.
        for (int i = 0; i < stages.Length; i++) stages[i] = Asset("Stages/Stage" + (i + 1) + ".txt");
        node.Get<StageRecorder>().m_clsFileData = stages;

        GameObject anchor = Anchor();
        // Sits at UI Root/Camera/Anchor/GameMenu, the path that TimeClock's Awake looks up.
        GameObject menu = Go("GameMenu", anchor, typeof(GameMenu));
        NButton("PauseButton", menu, "Ui_anniu_zanting");

        GameObject begin = Go("GameMessageDialog", menu, typeof(PauseDlgBegin));
        NButton("Resume_Game_Button", begin, "Ui_anniu_kaishi");
        Sprite("Title", begin, "Ui_tongguantiaojian");
        Sprite("Success_Info", begin, "Ui_tongguantiaojian_heiseyuanquan");

        GameObject pause = Go("PauseDialog", menu, typeof(PauseDlg));
        Sprite("Success_Info", pause, "Ui_tongguantiaojian_heiseyuanquan");
        NButton("Return_Main_Menu_Button", pause, "Ui_anniu_fanhui");
        NButton("Hide_Close_Button", pause, "Ui_anniu_jixu");
        NButton("Retry_Button", pause, "Ui_anniu_chongshi");

        GameObject victory = Go("VictoryDialog", menu, typeof(ResultDialog));
        victory.Get<ResultDialog>().m_AudioClip = Sound("VictorySound", effects);
        NButton("Share_Button", victory, "Ui_anniu_twitter");
        NButton("FaceBook_Button", victory, "Ui_anniu_facebook");
        NButton("Return_Main_Menu_Button", victory, "Ui_anniu_fanhui");
        NButton("Play_Next_Stage", victory, "Ui_anniu_xiayiguan");
        // UICoins writes to the first UILabel below it, here the Count label; the GameTimer below
        // finds its Time label the same way.
        Label("Count", Go("CoinPanel", victory, typeof(UICoins)), "0");
        Label("Time", Go("TimerPanel", victory, typeof(GameTimer)), "00:00");
        // Anim starts on the sprite "Ui_chenggong_1" and keeps "Ui_chenggong_" as the frame name
        // prefix.
        Anim(victory, "Ui_chenggong_");

        GameObject score = Go("ResultScore", menu, typeof(ResultScore)).Off();
        // The three sounds go in the order Good, Great, Perfect.
        score.Get<ResultScore>().m_AudioClip = new[] { Sound("GoodSound", effects), Sound("GreatSound", effects), Sound("PerfectSound", effects) };
        Sprite("Result_Icon", score, "Ui_chenggong_good");
        // For i = 1..3 this makes Star_BG_i, with a StarIcon_i sprite as its child.
        for (int i = 1; i <= 3; i++) Sprite("StarIcon_" + i, Sprite("Star_BG_" + i, score, "Ui_xingxing_di"), "Ui_xingxing");
        Score("NumberMgr", Go("ScoreBar", score), 3);

        GameObject fail = Go("FailDialog", menu, typeof(FailDialog));
        fail.Get<FailDialog>().m_AudioClip = Sound("FailSound", effects);
        NButton("Return_Main_Menu_Button", fail, "Ui_anniu_fanhui");
        NButton("Retry_Button", fail, "Ui_anniu_chongshi");
        // The button itself carries UICoins, so SetCoin writes into the button's own Count label
        // rather than into a separate panel.
        GameObject reEdit = NButton("ReEdit_Button", fail, "Ui_anniu_chongxinbianji");
        reEdit.AddComponent<UICoins>();
        Label("Count", reEdit, "0");
        Sprite("Result_Icon", fail, "Ui_shibai");
        Anim(fail, "Ui_shibai_");

        // waits off the screen: its OnShow needs what its Start finds
        GameObject tips = Go("FailDialog_ReEdit_Tips", menu, typeof(FailDialogReEditDlg)).At(2000, 0);
        NButton("No_Button", tips, "Ui_anniu_fou");
        NButton("Yes_Button", tips, "Ui_anniu_shi");
        Sprite("Text_Info", tips, "Ui_chongxinbianji_shuoming");
        // A separate UICoins and Count label from the ones on ReEdit_Button.
        Label("Count", Go("MyCoinPanel", tips, typeof(UICoins)), "0");

        // Inactive until needed, unlike the tips dialog, which stays active off the screen.
        GameObject review = Go("CommentDlg", menu, typeof(ReviewDlg)).Off();
        NButton("NoWay_Button", review, "Ui_anniu_buyao");
        NButton("Later_Button", review, "Ui_anniu_yihou");
        NButton("Review_Button", review, "Ui_anniu_pingjia");
        Sprite("Text_Info", review, "Ui_pingjia_shuoming");

        // the item list: shown by moving it in from its place off the screen
        GameObject editor = Go("ItemEditorPanle", menu, typeof(BaseMenuTest)).At(2000, -250);
        NButton("Shop_Button", editor, "Ui_anniu_shangdian");
        // Setting a tag Unity does not know throws, so "Container Box", and "PaperBoard" further
        // on, must exist in the project's tags.
        GameObject container = Go("ItemListContainer", editor, typeof(ContainerFactory), typeof(UIDragDropContainer));
        container.tag = "Container Box";
        GameObject grid = Go("Grid", Go("Panel", container, typeof(UIPanel)), typeof(UIGrid));
        // NGUI draws panels with higher depth above those with lower depth, so depth 1 puts the
        // list above panels at 0.
        grid.transform.parent.gameObject.Get<UIPanel>().depth = 1;
        container.Get<ContainerFactory>().m_clsUIGrid = grid.Get<UIGrid>();
        // Every type in LIST_ITEMS needs a prefab, or Ctrl gives null and reading its icon throws;
        // ItemPrefabs builds all 25 listed types.
        foreach (Type_ eType in LIST_ITEMS)
        {
            GameObject icon = UnityEngine.Object.Instantiate(Ctrl(items[(int)eType]).m_clsItemIconTmp.gameObject);
            // Renaming drops the "(Clone)" suffix that Instantiate adds, giving e.g.
            // "Icon_AI_Batten".
            icon.name = "Icon_" + eType;
            icon.transform.SetParent(grid.transform, false);
        }

        NButton("Next_Stage_Button", menu, "Ui_anniu_xiayiguan");
        NButton("Play_Button", menu, "Ui_anniu_bofang");
        NButton("ItemList_Show_Swither_Button", menu, "Ui_anniu_xiajiang_zc");
        Label("Time", Go("TimerPanel", menu, typeof(GameTimer)), "00:00");
        // TimeClock finds the Seconds label below it and finds the GameMenu by its path.
        Label("Seconds", Go("TimeClocke", menu, typeof(TimeClock)), "0");

        // the in-game shop (UGUI), parked below the screen
        UIBackPack backPack = Go("ItemSelecter", Go("UItems", null, typeof(RectTransform)), typeof(RectTransform), typeof(UIBackPack)).At(0, -2000).Get<UIBackPack>();
        GameObject shop = backPack.gameObject;
        backPack.m_bUGUI = true;
        backPack.m_ItemInfo = Asset("Items.json");
        // The shop shares the NGUI item list's ContainerFactory.
        backPack.m_ContainerFactory = container.Get<ContainerFactory>();
        Image("Title", shop, "Ui_daoju_shangdian");
        backPack.m_Tips = Go("Tips", shop, typeof(RectTransform));
        Image("TipTxt", backPack.m_Tips, "Ui_daoju_tishi");
        // SelCount starts inactive and holds the selected icon, its count and the four buttons
        // wired to the backpack's handlers.
        backPack.m_SelCount = Go("SelCount", shop, typeof(RectTransform)).Off();
        backPack.m_SelIcon = Image("SelIcon", backPack.m_SelCount, "Ui_daoju_kong").Get<Image>();
        backPack.m_SelIconCount = Text("SelIconCount", backPack.m_SelCount, "0").Get<Text>();
        Button("Plus", backPack.m_SelCount, "Ui_anniu_jia", backPack.PlusItem);
        Button("Minus", backPack.m_SelCount, "Ui_anniu_jian", backPack.MinusItem);
        Button("OK", backPack.m_SelCount, "Ui_anniu_queding", backPack.OnOKClicked);
        Button("Cancel", backPack.m_SelCount, "Ui_anniu_quxiao", backPack.OnCancelClicked);
        Go("Content", Go("Viewport", Go("Items", shop, typeof(RectTransform)), typeof(RectTransform)), typeof(RectTransform), typeof(ToggleGroup));
        GameObject coin = Go("Coin", shop, typeof(RectTransform), typeof(MenuCoin));
        Text("Count", coin, "0");
        backPack.m_Coin = coin.Get<MenuCoin>();
        Button("AddItems", shop, "Ui_anniu_goumai", backPack.OnAddItems);
        Button("CancelBuy", shop, "Ui_anniu_quxiao", backPack.OnCancelBuy);
        // The item cell is made with no parent and then becomes ItemPrefab; its Toggle uses the
        // frame image as its graphic.
        GameObject item = Image("SItem", null, "Ui_daoju_kuang");
        item.AddComponent<Toggle>().image = item.Get<Image>();
        SItem sItem = item.AddComponent<SItem>();
        sItem.Icon = Image("Icon", item, "Ui_daoju_kong").Get<Image>();
        sItem.Count = Text("Count", item, "0").Get<Text>();
        backPack.ItemPrefab = Host.Prefab(sItem);
        // A UGUI button under the NGUI anchor, using the cover art, that closes the shop through
        // OnCancelBuy just as CancelBuy does.
        GameObject hide = Button("UGUI_Hide_Close_Button", anchor, "Ui_zhezhao", backPack.OnCancelBuy);
        hide.AddComponent<BaseMenu>().m_bUGUI = true;

        // the UGUI pause and clearance panels, over their cover
        GameObject ugui = Go("UGUI", null, typeof(RectTransform));
        // One cover image is shared by the pause and clearance panels through m_Cover.
        Image cover = Image("Cover", ugui, "Ui_zhezhao").Get<Image>();
        UIPause uiPause = Go("Pause", ugui, typeof(RectTransform), typeof(UIPause)).Get<UIPause>();
        uiPause.m_Cover = cover;
        Button("Close", uiPause.gameObject, "Ui_anniu_jixu", uiPause.OnCloseClicked);
        Button("Retry", uiPause.gameObject, "Ui_anniu_chongshi", uiPause.OnRetryClicked);
        Button("Return", uiPause.gameObject, "Ui_anniu_fanhui", uiPause.OnReturnClicked);
        UIClearance clearance = Go("Clearance", ugui, typeof(RectTransform), typeof(UIClearance)).Get<UIClearance>();
        clearance.m_Cover = cover;
        Button("Start", clearance.gameObject, "Ui_anniu_kaishi", clearance.OnStartClicked);
    }

    /// <summary>
    /// Null in gives null out, so gaps in the prefab arrays pass through ConvertAll as nulls.
    /// </summary>
    private static ItemCtrlBase Ctrl(Transform item)
    {
        return item == null ? null : item.GetComponent<ItemCtrlBase>();
    }

    // an animated sprite of a dialog
    private static void Anim(GameObject parent, string strAnimName)
    {
        // The first frame is the prefix plus "1", e.g. "Ui_shibai_" starts on "Ui_shibai_1"; the
        // UISprite on this same object is the one animated.
        UIAnimCtrl anim = Sprite("Anim", parent, strAnimName + "1").AddComponent<UIAnimCtrl>();
        anim.m_AnimSprite = anim.GetComponent<UISprite>();
        anim.m_AnimNameTmp = strAnimName;
    }

    // an object with a box, a blank sprite (FingerEvent reads the sorting order of what it touches) and,
    // when it has a script, the body and the script
    private static GameObject Piece(string name, GameObject parent, Type script, float w, float h, bool bTrigger, string art = null, Type collider = null)
    {
        // collider defaults to BoxCollider2D, and art defaults to the piece's name.
        GameObject go = Go(name, parent, typeof(SpriteRenderer), collider ?? typeof(BoxCollider2D));
        go.Get<SpriteRenderer>().sprite = Art(art ?? name);
        go.Get<Collider2D>().size = new Vector2(w, h);
        go.Get<Collider2D>().isTrigger = bTrigger;
        if (script != null)
        {
            // The Rigidbody2D is added before the script component.
            go.AddComponent<Rigidbody2D>();
            go.AddComponent(script);
        }
        return go;
    }

    private static GameObject Item(Type_ eType, Type script, Game_ eGameType, bool bDynamic, float w, float h)
    {
        // Each prefab is named after its item type and uses a PolygonCollider2D; script must
        // derive from ItemCtrlBase, or Get<ItemCtrlBase> gives null and the lines below throw.
        GameObject go = Go(eType.ToString(), null, typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(Rigidbody2D), script);
        // Half scale, so a ball's 0.6 collider covers 0.3 world units.
        go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        go.Get<SpriteRenderer>().sprite = Art(eType.ToString());
        go.Get<Collider2D>().size = new Vector2(w, h);
        // bDynamic false makes the body kinematic.
        go.Get<Rigidbody2D>().isKinematic = !bDynamic;
        ItemCtrlBase ctrl = go.Get<ItemCtrlBase>();
        ctrl.m_clsItemType = eGameType;
        ctrl.m_clsItemCreatType = eType;
        return go;
    }

    // a part of an item with a body of its own
    private static GameObject Body(string name, GameObject parent, bool bDynamic, float w, float h, Type collider = null)
    {
        // Built as a scriptless piece and then given its own body, which is kinematic unless
        // bDynamic is set.
        GameObject go = Piece(name, parent, null, w, h, false, null, collider);
        go.AddComponent<Rigidbody2D>().isKinematic = !bDynamic;
        return go;
    }

    private static Transform[] ItemPrefabs()
    {
        // The shared parts come first: the fire, nails and ball-cluster prefabs that later items
        // take as templates.
        GameObject fire = Host.Prefab(Go("FireAnim", null, typeof(SpriteRenderer), typeof(FireCtrl)));
        fire.Get<SpriteRenderer>().sprite = Art("FireAnim");
        Rigidbody2D nails = Host.Prefab(Go("Nals", null, typeof(SpriteRenderer), typeof(Rigidbody2D))).Get<Rigidbody2D>();
        nails.isKinematic = true;
        GameObject matrix = Host.Prefab(Go("BallMatrix", null));
        // Three dynamic balls at x -0.35, 0 and 0.35, all at y 0.5.
        for (int i = 0; i < 3; i++) Body("Ball" + i, matrix, true, 0.3f, 0.3f).At(0.35f * (i - 1), 0.5f);

        // Indexed by (int)ItemType: a type valued 36 or more would be out of range, and types not
        // built here stay null.
        GameObject[] items = new GameObject[36];
        // The player balls are dynamic and typed Player.
        foreach (Type_ eType in new[] { Type_.AI_Ball_Bule, Type_.AI_Ball_Red })
            items[(int)eType] = Item(eType, typeof(ItemPlayerCtrl), Game_.Player, true, 0.6f, 0.6f);
        // Battens and iron plates are 3 by 0.3 and kinematic.
        foreach (Type_ eType in new[] { Type_.AI_Batten, Type_.AI_IronPlate })
            items[(int)eType] = Item(eType, typeof(ItemCtrlBase), Game_.Normal, false, 3, 0.3f);
        // Dominoes are tall, narrow and dynamic.
        foreach (Type_ eType in new[] { Type_.AI_Dominoes_1, Type_.AI_Dominoes_2, Type_.AI_Dominoes_3 })
            items[(int)eType] = Item(eType, typeof(ItemCtrlBase), Game_.Normal, true, 0.3f, 1.2f);
        items[(int)Type_.AIWeight] = Item(Type_.AIWeight, typeof(ItemCtrlBase), Game_.Normal, true, 0.8f, 0.8f);
        items[(int)Type_.AIPushpin] = Item(Type_.AIPushpin, typeof(ItemPushpinCtrl), Game_.Normal, false, 0.3f, 0.3f);
        // Order 1 draws the pin over items at the default order 0.
        items[(int)Type_.AIPushpin].Get<SpriteRenderer>().sortingOrder = 1;
        GameObject paper = items[(int)Type_.AI_PaperBoard] = Item(Type_.AI_PaperBoard, typeof(ItemPaperBoardCtrl), Game_.Normal, true, 2, 1.5f);
        paper.AddComponent<WheelJoint2D>();
        paper.tag = "PaperBoard";
        // Besides the hole, ASBowl_Red and the _Red variants below are also typed EndPoint.
        items[(int)Type_.AI_End_Item_Hole] = Item(Type_.AI_End_Item_Hole, typeof(ItemEndPointCtrl), Game_.EndPoint, false, 1.2f, 1.2f);

        GameObject elevator = items[(int)Type_.AI_Elevator] = Item(Type_.AI_Elevator, typeof(ItemElevatorCtrl), Game_.Normal, false, 2, 0.5f);
        // The lift is a kinematic child with a trigger box, named like the item, and carries
        // ElevatorMachine and AIRadar.
        GameObject lift = Body("AI_Elevator", elevator, false, 2, 0.5f);
        lift.Get<Collider2D>().isTrigger = true;
        lift.AddComponent<ElevatorMachine>();
        lift.AddComponent<AIRadar>();
        Go("AS_Elevator", elevator, typeof(SpriteRenderer)).Get<SpriteRenderer>().sprite = Art("AS_Elevator");

        foreach (Type_ eType in new[] { Type_.AIConveyor, Type_.AIConveyor_Anticlockwise })
        {
            GameObject conveyor = items[(int)eType] = Item(eType, typeof(ItemConveyorCtrl), Game_.Normal, false, 3, 0.4f);
            ConveyorBelt belt = Piece("ConveyorBelt", conveyor, null, 3, 0.8f, true).At(0, 0.4f).AddComponent<ConveyorBelt>();
            // fDir swaps the belt's ends: AIConveyor runs from StartPos -1.5 to EndPos 1.5, and
            // the anticlockwise one from 1.5 to -1.5.
            float fDir = eType == Type_.AIConveyor ? 1 : -1;
            belt.m_vStartPos = Go("StartPos", belt.gameObject).At(-1.5f * fDir, 0).transform;
            belt.m_vEndPos = Go("EndPos", belt.gameObject).At(1.5f * fDir, 0).transform;
        }

        foreach (Type_ eType in new[] { Type_.AIGears_Anticlockwise, Type_.AIGears_Clockwise })
        {
            GameObject gear = items[(int)eType] = Item(eType, typeof(ItemGearCtrl), Game_.Normal, false, 1.5f, 1.5f);
            // Only AIGears_Clockwise gets the clockwise flag.
            gear.AddComponent<GearsMachine>().m_bIsClockwis = eType == Type_.AIGears_Clockwise;
        }

        foreach (Type_ eType in new[] { Type_.AICanister, Type_.AIGroove, Type_.AITaper, Type_.ASBowl, Type_.ASBowl_Red })
        {
            // ASBowl_Red is the one EndPoint in this group; each gets an Inner box 0.3 below its
            // centre.
            GameObject groove = items[(int)eType] = Item(eType, typeof(ItemGrooveCtrl), eType == Type_.ASBowl_Red ? Game_.EndPoint : Game_.Normal, false, 1.5f, 1);
            Piece("Inner", groove, null, 1.2f, 0.3f, false).At(0, -0.3f);
        }

        foreach (Type_ eType in new[] { Type_.AIBalance, Type_.AIBalance_Red })
        {
            // The plain balance is Normal and the _Red one EndPoint; its Plate part is dynamic and
            // its AIGear part kinematic.
            GameObject balance = items[(int)eType] = Item(eType, typeof(ItemBalanceCtrl), eType == Type_.AIBalance ? Game_.Normal : Game_.EndPoint, false, 2, 1.5f);
            Body("AIGear", balance, false, 0.5f, 0.5f);
            Body("Plate", balance, true, 1, 0.2f).At(0.8f, 0).AddComponent<BalanceCtrl>();
        }

        foreach (Type_ eType in new[] { Type_.AIBalloon, Type_.AIBalloon_Red })
        {
            GameObject balloon = items[(int)eType] = Item(eType, typeof(ItemBalloonCtrl), eType == Type_.AIBalloon ? Game_.Normal : Game_.EndPoint, false, 1, 1.5f);
            // The balloon is a trigger, and a gravityScale of -0.5 pushes it up at half gravity;
            // the dynamic weight hangs 0.8 below it.
            GameObject ball = Go("Balloon", balloon, typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(Rigidbody2D), typeof(BallAndWeightItem)).At(0, 0.3f);
            ball.Get<SpriteRenderer>().sprite = Art("Balloon");
            ball.Get<Collider2D>().isTrigger = true;
            ball.Get<Rigidbody2D>().gravityScale = -0.5f;
            Body("AIWeight", ball, true, 0.5f, 0.5f).At(0, -0.8f);
        }

        foreach (Type_ eType in new[] { Type_.AIBasket, Type_.AIBasket_Red })
        {
            GameObject basket = items[(int)eType] = Item(eType, typeof(ItemBasketCtrl), eType == Type_.AIBasket ? Game_.Normal : Game_.EndPoint, false, 1.5f, 1.2f);
            // A second, flatter PolygonCollider2D is added beside the one Item made.
            basket.AddComponent<PolygonCollider2D>().size = new Vector2(1.5f, 0.3f);
            basket.AddComponent<WheelJoint2D>();
            Go("Rot_Node", basket).At(0, 0.8f);
            // Baskets and swings share the one nails prefab as m_clsNalsTmp.
            basket.Get<ItemBasketCtrl>().m_clsNalsTmp = nails;
        }

        foreach (Type_ eType in new[] { Type_.AISwing, Type_.AISwing_Red })
        {
            GameObject swing = items[(int)eType] = Item(eType, typeof(ItemSwingtCtrl), eType == Type_.AISwing ? Game_.Normal : Game_.EndPoint, false, 1, 2);
            swing.AddComponent<WheelJoint2D>();
            Go("Rot_Node", swing).At(0, 1);
            swing.Get<ItemSwingtCtrl>().m_clsNalsTmp = nails;
        }

        GameObject bottle = items[(int)Type_.AIBottle] = Item(Type_.AIBottle, typeof(ItemBottleCtrl), Game_.Normal, false, 0.8f, 1.5f);
        Piece("Neck", bottle, null, 0.3f, 0.5f, false).At(0, 0.9f);
        // The bottle gets the three-ball cluster as its template.
        bottle.Get<ItemBottleCtrl>().m_clsBallMaxtrixTemplate = matrix.transform;

        // The seesaw reuses ItemGrooveCtrl; SeesawAngleCtrl limits its kinematic board to 20.
        GameObject seesaw = items[(int)Type_.AISeesaw] = Item(Type_.AISeesaw, typeof(ItemGrooveCtrl), Game_.Normal, false, 0.5f, 0.5f);
        Body("Board", seesaw, false, 3, 0.2f).At(0, 0.3f).AddComponent<SeesawAngleCtrl>().m_nLimitAngle = 20;

        GameObject wheel = items[(int)Type_.AIWaterWheel] = Item(Type_.AIWaterWheel, typeof(ItemWaterWheelCtrl), Game_.Normal, false, 1.5f, 1.5f);
        Body("AIGear", wheel, false, 1.2f, 1.2f, typeof(PolygonCollider2D)).At(0, 0.1170001f);

        GameObject slingshot = items[(int)Type_.AS_Slingshot] = Item(Type_.AS_Slingshot, typeof(ItemSlingshotCtrl), Game_.Normal, false, 1, 1.5f);
        GameObject sling = Body("SlingshotCtrl", slingshot, false, 1.2f, 1.2f).At(0, 0.5f);
        sling.Get<Collider2D>().isTrigger = true;
        sling.AddComponent<AISlingShotRadar>();
        // Target sits at (1, 1) local to the sling and is handed over as its direction transform.
        sling.AddComponent<SlingshotCtrl>().m_clsTargetDir = Go("Target", sling).At(1, 1).transform;

        GameObject happy = items[(int)Type_.AI_HappyBall_Red] = Item(Type_.AI_HappyBall_Red, typeof(ItemHappBallCtrl), Game_.EndPoint, false, 1.5f, 1);
        GameObject switcher = Piece("HappyBallSwitcher", happy, null, 1, 0.6f, true).At(0, 0.3f);
        HappyBallSwitcher happySwitcher = switcher.AddComponent<HappyBallSwitcher>();
        happySwitcher.m_clsFireAnimTamplate = fire.transform;
        // Index 0 is the off sprite and index 1 the on sprite.
        happySwitcher.m_clsSwicherSpriteList = new[] { Art("Switcher_Off"), Art("Switcher_On") };
        Go("AnimNode", switcher).At(0, 0.5f);
        Go("ASHappyBall", switcher, typeof(SpriteRenderer)).Get<SpriteRenderer>().sprite = Art("ASHappyBall");

        GameObject match = items[(int)Type_.AIMatch_Red] = Item(Type_.AIMatch_Red, typeof(ItemMatchCtrl), Game_.EndPoint, false, 1, 1.5f);
        GameObject stick = Body("Matchstick", match, false, 0.2f, 1.2f).At(0, 0.3f);
        Matchstick matchstick = stick.AddComponent<Matchstick>();
        Go("FirePoint", stick).At(0, 0.6f);
        // The head sits at the same local point as FirePoint; AIBox hangs from the item, not from
        // the stick.
        matchstick.m_clsMatchstickHead = Go("Head", stick, typeof(SpriteRenderer)).At(0, 0.6f).Get<SpriteRenderer>();
        matchstick.m_clsAIBox = Piece("AIBox", match, null, 1, 0.5f, false).At(0, -0.5f).transform;
        matchstick.m_clsFireAnimTamplate = fire.transform;

        // Each built item is passed through Host.Prefab before its icon is made against that
        // result, so the DragButton points at the prefab rather than at the scene-built object;
        // the index is cast back to its type.
        Transform[] prefabs = new Transform[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == null) continue;
            prefabs[i] = Host.Prefab(items[i]).transform;
            Ctrl(prefabs[i]).m_clsItemIconTmp = Icon((Type_)i, prefabs[i]);
        }
        return prefabs;
    }

    // the icon of an item in the item list, and the DragButton that the icon puts over itself while it has items
    private static Transform Icon(Type_ eType, Transform item)
    {
        GameObject icon = Sprite("Icon_" + eType, null, "Icon_" + eType);
        // NGUI's Sprite only names the art, so Art is called to make the icon's placeholder and
        // its JP_ variant.
        Art("Icon_" + eType);
        // ExampleDragDropItem writes its count into this label, the first UILabel below the icon.
        Label("Count", icon, "0").At(30, -30);
        // The DragButton shows the same icon and holds the item prefab it creates.
        GameObject drag = Host.Prefab(Sprite("DragButton", null, "Icon_" + eType));
        drag.AddComponent<DragButton>().m_clsItemTmp = item;
        ExampleDragDropItem dragDrop = icon.AddComponent<ExampleDragDropItem>();
        dragDrop.m_eType = eType;
        dragDrop.m_clsDragButtonTmp = drag.Get<DragButton>();
        // The finished icon becomes the prefab that Game instantiates into the item list grid.
        return Host.Prefab(icon).transform;
    }
}
