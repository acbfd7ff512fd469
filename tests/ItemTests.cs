// The items' mechanisms in Game mode, each placed from the item list (or the random end item) on stage 2.
using System.Linq;
using UnityEngine;
using Xunit;
using static Stage;
using Type_ = ItemCtrlBase.ItemType;

public class ItemTests
{
    /// <summary>
    /// The Play button toggles the mode. Play switches to Game and runs the frames, and Editor
    /// presses the button again to go back.
    /// </summary>
    private static void Play(int nFrames) { Fresh.Run("click " + G + "Play_Button", "frames " + nFrames); }
    private static void Editor() { Fresh.Run("click " + G + "Play_Button"); }

    [Fact]
    public void ConveyorsCarryTheBallTheirWay()
    {
        Edit(2);
        ItemCtrlBase ball = Ball();
        Vector3 vBall = Pos(ball);
        // With the conveyor one unit below the ball, after 120 frames the ball must be more than
        // 0.3 to the right, still above the conveyor and moving no faster than 0.35.
        Place(Type_.AIConveyor, vBall.x, vBall.y - 1);
        Play(120);
        Assert.True(Pos(ball).x > vBall.x + 0.3f && Pos(ball).y > vBall.y - 1);
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.magnitude <= 0.35f);
        Editor();
        // The clockwise conveyor is dropped on the list to remove it before the anticlockwise one
        // is placed 1.1 below the ball.
        Fresh.Run("down " + At(vBall.x, vBall.y - 1), "move " + At(vBall.x, 3), "up " + At(vBall.x, 3) + " " + G + "ItemEditorPanle/ItemListContainer");
        Place(Type_.AIConveyor_Anticlockwise, vBall.x, vBall.y - 1.1f);
        Play(120);
        Assert.True(Pos(ball).x < vBall.x - 0.3f);
    }

    [Fact]
    public void TheSlingshotThrowsWhatItsRadarSees()
    {
        Edit(2);
        ItemCtrlBase ball = Ball();
        Vector3 vBall = Pos(ball);
        // The slingshot sits 2.5 below the ball. Within 60 frames the ball must be thrown
        // rightward at more than 1 unit per second.
        Place(Type_.AS_Slingshot, vBall.x, vBall.y - 2.5f);
        Play(60);
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.x > 1);
        Assert.True(Pos(ball).x > vBall.x + 0.1f);
    }

    [Fact]
    public void TheElevatorRisesAndFallsOnKeyM()
    {
        Edit(2);
        Divert();
        ItemCtrlBase elevator = Place(Type_.AI_Elevator, 2, -1);
        Play(1);
        ElevatorMachine lift = elevator.GetComponentInChildren<ElevatorMachine>();
        // Key M starts the lift. Sampling every 10 frames over 400 records its highest point,
        // expected to be 1.6, and by the end it must be back at 0 and stopped.
        Fresh.Run("key M");
        float fTop = 0;
        for (int i = 0; i < 40; i++)
        {
            Fresh.Run("frames 10");
            fTop = System.Math.Max(fTop, lift.transform.localPosition.y);
        }
        Assert.Equal(1.6f, fTop, 2);
        Assert.Equal(0, lift.transform.localPosition.y);
        Assert.False(lift.IsPlay());
        Editor();
        // Going back to the editor hides the lift.
        Assert.False(lift.gameObject.activeSelf);

        // back to the editor on its way down, then a new rise
        Play(1);
        // After 200 frames the lift is still moving, on its way down.
        Fresh.Run("key M", "frames 200");
        Assert.True(lift.IsPlay() && lift.m_bMoveDown);
        Editor();
        Play(1);
        // After Editor and Play again, a new M press must complete a whole trip within 700 frames
        // and end at 0.
        Fresh.Run("key M", "frames 700");
        Assert.Equal(0, lift.transform.localPosition.y);
        Assert.False(lift.IsPlay());
    }

    [Fact]
    public void GearsTurnTheirWayInPlayOnly()
    {
        Edit(2);
        ItemCtrlBase clockwise = Place(Type_.AIGears_Clockwise, 2, 1), anticlockwise = Place(Type_.AIGears_Anticlockwise, 2, -1);
        // After the Play click and 29 frames, each gear has turned 30 degrees its own way. The
        // clockwise one reads 330 because Euler angles wrap into 0 to 360.
        Play(29);
        Assert.Equal(330, clockwise.transform.localEulerAngles.z, 1);
        Assert.Equal(30, anticlockwise.transform.localEulerAngles.z, 1);
        Editor();
        // Going back to the editor resets the turn to 0.
        Assert.Equal(0, clockwise.transform.localEulerAngles.z);
    }

    [Fact]
    public void TheBalloonDropsItsWeightWhenTouched()
    {
        Edit(2);
        Vector3 vBall = Pos(Ball());
        ItemCtrlBase balloon = Place(Type_.AIBalloon, vBall.x, vBall.y - 1);
        // The weight starts under the Balloon node.
        Transform weight = balloon.transform.Find("Balloon/AIWeight");
        Play(40);
        // When the ball lands on it, the weight is moved to the item's root and falls while the
        // balloon part rises. Editor puts the weight back under Balloon.
        Assert.Equal(balloon.transform, weight.parent);
        Assert.True(weight.position.y < vBall.y - 1.5f);
        Assert.True(balloon.transform.Find("Balloon").position.y > vBall.y - 0.8f);
        Editor();
        Assert.Equal("Balloon", weight.parent.name);
    }

    // stage 2 started until its random end item is of this type
    private static ItemCtrlBase EndItem(Type_ eType)
    {
        // Seeds are tried from 0 upward with no limit until stage 2 draws an end item of eType.
        // The editor started with that seed is left running.
        for (int nSeed = 0; ; nSeed++)
        {
            Edit(2, null, nSeed);
            if (GameManager.GetGameEndType() == eType) return Item(eType);
        }
    }

    [Fact]
    public void TheMatchLightsWhenTouched()
    {
        ItemCtrlBase match = EndItem(Type_.AIMatch_Red), ball = Ball();
        Matchstick stick = match.GetComponentInChildren<Matchstick>();
        Play(1);
        // The ball is moved onto the stick, and two frames let the contact register.
        ball.transform.position = stick.transform.position;
        Fresh.Run("frames 2");
        // When lit, the head is hidden, fire is spawned under FirePoint and the stick stops being
        // kinematic. Editor shows the head again.
        Assert.False(stick.m_clsMatchstickHead.enabled);
        Assert.NotNull(stick.transform.Find("FirePoint/FireAnim(Clone)"));
        Assert.False(stick.GetComponent<Rigidbody2D>().isKinematic);
        Editor();
        Assert.True(stick.m_clsMatchstickHead.enabled);
    }

    [Fact]
    public void TheHappyBallSwitcherFiresWhenTouched()
    {
        ItemCtrlBase happy = EndItem(Type_.AI_HappyBall_Red);
        HappyBallSwitcher switcher = happy.GetComponentInChildren<HappyBallSwitcher>();
        ItemCtrlBase ball = Ball();
        Play(1);
        // When touched, the switcher shows Switcher_On and spawns fire under AnimNode. Editor
        // removes the fire.
        ball.transform.position = switcher.transform.position;
        Fresh.Run("frames 2");
        Assert.Equal("Switcher_On", switcher.GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotNull(switcher.transform.Find("AnimNode/FireAnim(Clone)"));
        Editor();
        Assert.Null(switcher.transform.Find("AnimNode/FireAnim(Clone)"));
    }

    [Fact]
    public void TheSeesawAndTheBalanceKeepToTheirLimits()
    {
        Edit(2);
        ItemCtrlBase seesaw = Place(Type_.AISeesaw, 2, 1), balance = Place(Type_.AIBalance, 2, -1);
        Play(90);
        Transform board = seesaw.transform.Find("Board"), plate = balance.transform.Find("Plate");
        // Both angles are set past the limit by hand. One frame later 45 is held at 20, and -45 is
        // held at 340, which is -20 wrapped.
        board.localEulerAngles = new Vector3(0, 0, 45);
        Fresh.Run("frames 1");
        Assert.Equal(20, board.localEulerAngles.z, 3);
        board.localEulerAngles = new Vector3(0, 0, -45);
        Fresh.Run("frames 1");
        Assert.Equal(340, board.localEulerAngles.z, 3);
        // After 90 frames the balance's plate has settled below -1.28 and is nearly still.
        Assert.True(plate.localPosition.y < -1.28f);
        Assert.True(plate.GetComponent<Rigidbody2D>().velocity.magnitude < 0.2f);
    }

    [Fact]
    public void TheWaterWheelSwingBasketAndBottleSwitchTheirPartsForPlay()
    {
        Edit(2);
        ItemCtrlBase wheel = Place(Type_.AIWaterWheel, -2, -1), swing = Place(Type_.AISwing, 2, 1.5f);
        ItemCtrlBase basket = Place(Type_.AIBasket, 3, -1), bottle = Place(Type_.AIBottle, -3.5f, 0);
        Transform gear = wheel.transform.Find("AIGear");
        PolygonCollider2D[] walls = basket.GetComponents<PolygonCollider2D>();
        // In play the wheel's gear collider is on and the swing and basket hang from spawned Nals
        // objects. The basket swaps which of its two polygon colliders is enabled, and the bottle
        // adds a BallMatrix.
        Play(30);
        Assert.True(gear.GetComponent<PolygonCollider2D>().enabled);
        Assert.Equal("Nals(Clone)", swing.GetComponent<WheelJoint2D>().connectedBody.name);
        Assert.Equal("Nals(Clone)", basket.GetComponent<WheelJoint2D>().connectedBody.name);
        Assert.Equal(new Vector3(2, 1.5f, 0), Pos(swing));
        Assert.False(walls[0].enabled);
        Assert.True(walls[1].enabled);
        Assert.NotNull(Fresh.Find(NODE + "/BallMatrix(Clone)"));
        gear.localEulerAngles = new Vector3(0, 0, 30);
        // Editor reverses each switch: the gear goes back to 0 degrees, the basket's first
        // collider is enabled again and the swing's joint loses its body. The BallMatrix is gone
        // one frame later.
        Editor();
        Assert.Equal(0, gear.localEulerAngles.z);
        Assert.True(walls[0].enabled && !walls[1].enabled);
        Fresh.Run("frames 1");
        Assert.Null(Fresh.Find(NODE + "/BallMatrix(Clone)"));
        Assert.False(swing.GetComponent<WheelJoint2D>().connectedBody);
    }

    [Fact]
    public void APushpinPinsThePaperBoardItIsPutOn()
    {
        Edit(2);
        Divert();
        ItemCtrlBase board = Place(Type_.AI_PaperBoard, 2, 0.5f);
        // A pin placed on the paper board is accepted and turns the board's type to Normal_Paper,
        // which keeps it at (2, 0.5) through play.
        ItemCtrlBase pin = Place(Type_.AIPushpin, 2, 0.5f);
        Assert.NotNull(pin);
        Assert.Equal(ItemCtrlBase.ItemGameType.Normal_Paper, board.m_clsItemType);
        Play(60);
        Assert.Equal(new Vector3(2, 0.5f, 0), Pos(board));
        Editor();
        // Dropping the pin on the list returns the board to Normal, and the board then falls below
        // -1.
        Fresh.Run("down " + At(2, 0.5f), "move " + At(2, 3), "up " + At(2, 3) + " " + G + "ItemEditorPanle/ItemListContainer");
        Assert.Equal(ItemCtrlBase.ItemGameType.Normal, board.m_clsItemType);
        Play(60);
        Assert.True(Pos(board).y < -1);
    }
}
