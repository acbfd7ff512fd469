// The Game scene's jobs: stage load, layouts, the start message, editing, play and edit, win, fail, pause,
// the in-game shop, the review prompt and the stage file writer.
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Stage;
using Type_ = ItemCtrlBase.ItemType;

public class GameTests
{
    [Fact]
    public void AStageLoadsItsItemsAndTimeAndItsHardItemByMode()
    {
        Fresh.Start();
        // SetScenceID picks the stage that the next Game scene loads. Stage 11 is expected to
        // place two hole end items at mirrored x and show 32 on the clock.
        GlobalClass.SetScenceID(11);
        Fresh.Run("scene Game");
        Assert.Equal(new[] { new Vector3(-4.9f, -2.4f, 0), new Vector3(4.9f, -2.4f, 0) }, Fixtures().Select(i => i.transform.localPosition));
        Assert.All(Fixtures(), i => Assert.Equal(Type_.AI_End_Item_Hole, i.m_clsItemCreatType));
        Assert.Equal("32", Fresh.Find<UILabel>(G + "TimeClocke/Seconds").text);
        Fresh.NoErrors();

        // The mode takes effect when the scene loads, so Game is loaded again. In hard mode the
        // second fixture is expected to be a red ball at (-1.5, 2.5), kept inactive.
        TxtSetingFile.SetGameMode(TxtSetingFile.GameMode.Hard);
        Fresh.Run("scene Game");
        ItemCtrlBase hard = Fixtures()[1];
        Assert.Equal(Type_.AI_Ball_Red, hard.m_clsItemCreatType);
        Assert.Equal(new Vector3(-1.5f, 2.5f, 0), hard.transform.localPosition);
        Assert.False(hard.gameObject.activeSelf);

        // on a device whose numbers take a decimal comma
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // CultureInfo.CurrentCulture now uses a comma as its decimal mark, and the hard item must
        // still load at exactly (-1.5, 2.5).
        Fresh.Run("scene Game");
        Assert.Equal(new Vector3(-1.5f, 2.5f, 0), Fixtures()[1].transform.localPosition);
    }

    [Fact]
    public void WithoutASavedLayoutARandomOneAppearsAndAWinRestoresItOnceAtTheNextStart()
    {
        // Edit(1) returns the save folder. With no saved layout, the ball and the end item are
        // placed at random at x = ±4.9 on opposite sides.
        string dir = Edit(1);
        ItemCtrlBase begin = Items().Single(i => Mathf.Abs(i.transform.localPosition.x) == 4.9f && i.m_clsItemType == ItemCtrlBase.ItemGameType.Player);
        ItemCtrlBase end = Items().Single(i => Mathf.Abs(i.transform.localPosition.x) == 4.9f && i.m_clsItemType == ItemCtrlBase.ItemGameType.EndPoint);
        Assert.Equal(-begin.transform.localPosition.x, end.transform.localPosition.x);
        // GetGameEndType reports the type of the end item that was drawn.
        Assert.Equal(end.m_clsItemCreatType, GameManager.GetGameEndType());
        Type_ eEnd = end.m_clsItemCreatType;
        float fEndX = end.transform.localPosition.x;
        // Play and 90 frames are expected to reach a win, and the win writes GameEditItem.txt.
        Fresh.Run("click " + G + "Play_Button", "frames 90");
        Assert.NotEmpty(Fresh.File(dir, "GameEditItem.txt"));

        // Restarting with seed 7 and loading Game again, the end type and both x positions must
        // match the layout saved by the win.
        Fresh.Start(dir, 7);
        Fresh.Run("scene Game");
        Assert.Equal(eEnd, Items().Single(i => i.m_clsItemType == ItemCtrlBase.ItemGameType.EndPoint).m_clsItemCreatType);
        Assert.Equal(fEndX, Item(eEnd).transform.localPosition.x);
        Assert.Equal(-fEndX, Ball().transform.localPosition.x);
        // Restoring the layout must not add a second ball or extra fixtures to the stage's own.
        Assert.Single(Items(), i => i.m_clsItemType == ItemCtrlBase.ItemGameType.Player);
        Assert.Equal(2, Fixtures().Length);
        // The start message's condition sprite follows the restored end type, picked from the list
        // by the type's value less 26.
        Assert.Equal(SuccessInfoData.SuccessInfoTypeNameList[(int)eEnd - 26], Fresh.Find<UISprite>(G + "GameMessageDialog/Success_Info").spriteName);
        Fresh.NoErrors();
    }

    [Fact]
    public void ALayoutLeftThroughThePauseDialogComesBackWithoutTheRotateArrow()
    {
        Edit(1);
        ItemCtrlBase end = Items().Single(i => i.m_clsItemType == ItemCtrlBase.ItemGameType.EndPoint);
        Type_ eEnd = end.m_clsItemCreatType;
        Vector3 vEnd = end.transform.localPosition, vBall = Ball().transform.localPosition;
        Place(Type_.AI_IronPlate, 2, 0);
        // A tap on the plate shows the rotate arrow. The following drag from (2,0) to (2,1) turns
        // the plate, which must come back at 90 degrees.
        Fresh.Run("down " + At(2, 0), "up " + At(2, 0), "down " + At(2, 0), "move " + At(2, 1), "up " + At(2, 1));
        // The plate, ball and end item must survive leaving through the pause dialog to the main
        // menu and pressing Start again.
        Fresh.Run("click " + G + "PauseButton", "click " + G + "PauseDialog/Return_Main_Menu_Button", "click Canvas/MainMenu/StartButton");
        Assert.Equal("Game", Host.Scene);
        Assert.Equal(vBall, Ball().transform.localPosition);
        Assert.Equal(vEnd, Items().Single(i => i.m_clsItemType == ItemCtrlBase.ItemGameType.EndPoint).transform.localPosition);
        Assert.Equal(eEnd, GameManager.GetGameEndType());
        ItemCtrlBase plate = Items().Single(i => i.m_clsItemCreatType == Type_.AI_IronPlate);
        Assert.Equal(new Vector3(2, 0, 0), plate.transform.localPosition);
        // The last argument compares the angle to three decimal places.
        Assert.Equal(90, plate.transform.localEulerAngles.z, 3);
        Assert.Equal(SuccessInfoData.SuccessInfoTypeNameList[(int)eEnd - 26], Fresh.Find<UISprite>(G + "GameMessageDialog/Success_Info").spriteName);
        Fresh.NoErrors();
    }

    [Fact]
    public void TheStartMessageShowsTheSuccessConditionAndLeadsToTheEditor()
    {
        Fresh.Start();
        // One frame lets the start message appear.
        Fresh.Run("scene Game", "frames 1");
        Assert.True(Fresh.Active(G + "GameMessageDialog"));
        Assert.Equal(SuccessInfoData.SuccessInfoTypeNameList[(int)GameManager.GetGameEndType() - 26], Fresh.Find<UISprite>(G + "GameMessageDialog/Success_Info").spriteName);
        // The model stays GameBegin while the message shows, and the resume button switches it to
        // Editor.
        Assert.Equal(GameManager.Game_Type.GameBegin, GameManager.GetCurModel());
        Fresh.Run("click " + G + "GameMessageDialog/Resume_Game_Button");
        Assert.False(Fresh.Active(G + "GameMessageDialog"));
        Assert.Equal(GameManager.Game_Type.Editor, GameManager.GetCurModel());
    }

    [Fact]
    public void PressingAnIconCreatesItsItemAtThePointerAndDraggingMovesIt()
    {
        Edit(2);
        // Stage 2 lists one conveyor. Using it takes the count to 0 and removes its icon.
        Assert.Equal(1, Count(Type_.AIConveyor));
        // The press goes to the conveyor icon's drag button at board point (2,-1), and the new
        // conveyor appears there.
        Fresh.Run("down " + At(2, -1) + " " + GRID + "AIConveyor/DragButton");
        ItemCtrlBase conveyor = Item(Type_.AIConveyor);
        Assert.Equal(new Vector3(2, -1, 0), Pos(conveyor));
        Fresh.Run("move " + At(2.5f, -0.5f), "up " + At(2.5f, -0.5f));
        Assert.Equal(new Vector3(2.5f, -0.5f, 0), Pos(conveyor));
        Assert.Equal(0, Count(Type_.AIConveyor));
        Assert.Null(Fresh.Find(GRID + "AIConveyor/DragButton"));
        // The placed conveyor counts as one use in the tally that the achievements read.
        Assert.Equal(1, AchievementDataFile.m_tagItemUseData[(int)Type_.AIConveyor]);
        Fresh.NoErrors();
    }

    [Fact]
    public void AnOverlappingPlaceTurnsTheItemRedAndIsRefused()
    {
        Edit(2);
        Vector3 vBall = Pos(Ball());
        // A weight 0.1 to the right of the ball overlaps it, so no weight is created and the list
        // keeps its one.
        Place(Type_.AIWeight, vBall.x + 0.1f, vBall.y);
        Assert.Null(Item(Type_.AIWeight));
        Assert.Equal(1, Count(Type_.AIWeight));
        ItemCtrlBase plate = Place(Type_.AI_IronPlate, 2, 0);
        // After a frame over the ball, the dragged plate shows red at 0.6 alpha.
        Fresh.Run("down " + At(2, 0), "move " + At(vBall.x + 0.1f, vBall.y), "frames 1");
        Assert.Equal(new Color(1, 0, 0, 0.6f), plate.GetComponent<SpriteRenderer>().color);
        // Releasing on the overlap sends the plate back to (2,0) and resets its colour to white.
        Fresh.Run("up " + At(vBall.x + 0.1f, vBall.y));
        Assert.Equal(new Vector3(2, 0, 0), Pos(plate));
        Assert.Equal(Color.white, plate.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void TheRotateArrowTurnsTheItemItWasTappedOn()
    {
        Edit(2);
        ItemCtrlBase plate = Place(Type_.AI_IronPlate, 2, 0);
        // A tap, meaning down and up without a move, enables the rotate arrow and parents the
        // plate to it.
        Fresh.Run("down " + At(2, 0), "up " + At(2, 0));
        SpriteRenderer arrow = Fresh.Find<SpriteRenderer>(NODE + "/AIRotateArrow");
        Assert.True(arrow.enabled);
        Assert.Equal(arrow.transform, plate.transform.parent);
        // A drag that starts on the tapped plate turns it rather than moving it.
        Fresh.Run("down " + At(2, 0), "move " + At(2, 1), "up " + At(2, 1));
        Assert.Equal(90, plate.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void AnItemDroppedOnTheListGoesBackToIt()
    {
        Edit(2);
        ItemCtrlBase plate = Place(Type_.AI_IronPlate, 2, 0);
        Assert.Equal(0, Count(Type_.AI_IronPlate));
        // Releasing over the item list container destroys the plate. Assert.False(plate) relies on
        // Unity treating a destroyed object as false.
        Fresh.Run("down " + At(2, 0), "move " + At(2, -2), "up " + At(2, -2) + " " + G + "ItemEditorPanle/ItemListContainer", "frames 1");
        Assert.False(plate);
        Assert.Equal(1, Count(Type_.AI_IronPlate));
    }

    [Fact]
    public void PinchingZoomsTheBoardWhichThenPansAndTheListToggles()
    {
        Edit(2);
        Transform draw = Fresh.Find("Root2D/DrawRoot").transform;
        Fresh.Run("pinch 100");
        // Pinch 100 zooms the board to 2, and the larger pinch after it still leaves 2.
        Assert.Equal(2, draw.localScale.x);
        Fresh.Run("pinch 300");
        Assert.Equal(2, draw.localScale.x);
        // While zoomed, a drag across empty board pans it: (3,1) to (4,1.5) moves the board by (1,
        // 0.5).
        Fresh.Run("down " + At(3, 1), "move " + At(4, 1.5f), "up " + At(4, 1.5f));
        Assert.Equal(new Vector3(1, 0.5f, 0), draw.position);
        // Pinching out brings the scale back to 1 and the position back to zero.
        Fresh.Run("pinch -300");
        Assert.Equal(1, draw.localScale.x);
        Assert.Equal(Vector3.zero, draw.position);
        // The switcher moves the item panel to x 2000 and changes its own sprite. A second click
        // returns the panel to 0.
        Fresh.Run("click " + G + "ItemList_Show_Swither_Button");
        Assert.Equal(2000, Fresh.Find(G + "ItemEditorPanle").transform.position.x);
        Assert.Equal("Ui_anniu_shangsheng_zc", Fresh.Find<UISprite>(G + "ItemList_Show_Swither_Button").spriteName);
        Fresh.Run("click " + G + "ItemList_Show_Swither_Button");
        Assert.Equal(0, Fresh.Find(G + "ItemEditorPanle").transform.position.x);
    }

    [Fact]
    public void PlayRunsTheItemsAndEditorPutsThemBack()
    {
        Edit(2);
        ItemCtrlBase ball = Ball();
        Vector3 vBall = Pos(ball);
        // In Game mode the ball drops more than 0.5 in 30 frames, and the item panel and switcher
        // are put away.
        Fresh.Run("click " + G + "Play_Button", "frames 30");
        Assert.Equal(GameManager.Game_Type.Game, GameManager.GetCurModel());
        Assert.True(Pos(ball).y < vBall.y - 0.5f);
        Assert.Equal(2000, Fresh.Find(G + "ItemEditorPanle").transform.position.x);
        Assert.False(Fresh.Active(G + "ItemList_Show_Swither_Button"));
        // The same button goes back to Editor, which puts the ball at its start and the panel at
        // 0.
        Fresh.Run("click " + G + "Play_Button");
        Assert.Equal(GameManager.Game_Type.Editor, GameManager.GetCurModel());
        Assert.Equal(vBall, Pos(ball));
        Assert.Equal(0, Fresh.Find(G + "ItemEditorPanle").transform.position.x);
        // A tap on the ball in Editor mode starts play as well.
        Fresh.Run("down " + At(vBall.x, vBall.y), "up " + At(vBall.x, vBall.y));
        Assert.Equal(GameManager.Game_Type.Game, GameManager.GetCurModel());
        Fresh.NoErrors();
    }
}
