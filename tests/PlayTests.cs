// Ends of a stage and what stands around play: victory, failure, pause, the in-game shop, the review prompt.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Stage;
using Type_ = ItemCtrlBase.ItemType;

public class PlayTests
{
    /// <summary>
    /// Menu: G ends with a slash, so it is trimmed to give the path of the GameMenu object itself.
    /// </summary>
    private static GameMenu Menu() { return Fresh.Find<GameMenu>(G.TrimEnd('/')); }

    // plays stage 1, whose begin ball falls into the hole below it, after this much game time
    private static void Win(float fGameTime)
    {
        // The clock is set before Play is clicked, so the clear time shown afterwards is this
        // value; the 90 frames give the ball time to drop into the hole and the end dialogs time
        // to appear.
        Menu().SetGameTime(fGameTime);
        Fresh.Run("click " + G + "Play_Button", "frames 90");
    }

    [Fact]
    public void TheBallInTheEndHoleWinsWithTimeCoinsScoreAndStars()
    {
        string dir = Edit(1);
        // With the review prompt off, the victory dialog appears directly. The review test further
        // down shows that the CommentDlg otherwise comes up in its place.
        TxtUserFile.ShowReview(false);
        Win(30.5f);
        Assert.Equal(GameManager.Game_Type.GameOver, GameManager.GetCurModel());
        Assert.True(Fresh.Active(G + "VictoryDialog") && Fresh.Active(G + "ResultScore"));
        // A clear time of 30.5 seconds is shown as 00:31, so the half second is not dropped.
        Assert.Equal("00:31", Fresh.Find<UILabel>(G + "VictoryDialog/TimerPanel/Time").text);
        // This clear time earns two coins. For comparison, the next test earns none at 200 seconds
        // and one at 90 seconds.
        Assert.Equal("2", Fresh.Find<UILabel>(G + "VictoryDialog/CoinPanel/Count").text);
        // The first line of PlayerItemPackage.txt holds the coin count. It already reads 2 here,
        // without any explicit save call.
        Assert.Equal("2", Fresh.File(dir, "PlayerItemPackage.txt")[0]);
        Assert.Equal("1", Fresh.File(dir, "User.txt")[3]);
        // Only the first star is lit at this clear time; the second stays dark.
        Assert.True(Fresh.Active(G + "ResultScore/Star_BG_1/StarIcon_1"));
        Assert.False(Fresh.Active(G + "ResultScore/Star_BG_2/StarIcon_2"));
        Assert.True(Fresh.Find<AudioSource>("2DSound/AudioEffectList/VictorySound").isPlaying);
        Assert.Equal(AchievementDataFile.AchievementState.Finished, AchievementDataFile.GetData()[(int)AchievementDataFile.AchievementType.FinishTheGameWith3M].eState);
        Fresh.Run("click " + G + "VictoryDialog/Share_Button");
        // The share text carries the same clear time in URL form: the colon is encoded as %3A and
        // spaces as plus signs.
        Assert.StartsWith("http://twitter.com/intent/tweet?text=CLEAR+TIME+00%3A31%0ATry+and+beat+my+time", Host.OpenedURLs.Last());
        Fresh.Run("click " + G + "VictoryDialog/FaceBook_Button");
        Assert.StartsWith("http://www.facebook.com/dialog/feed?app_id=", Host.OpenedURLs.Last());
        Fresh.Run("click " + G + "VictoryDialog/Play_Next_Stage");
        // Play_Next_Stage moves the stage ID from 1 to 2.
        Assert.Equal(2, GlobalClass.GetScenceID());
        Fresh.NoErrors();
    }

    [Fact]
    public void CoinsFallWithTheClearTime()
    {
        Edit(1);
        TxtUserFile.ShowReview(false);
        // A 200-second clear earns no coins. It still finishes FinishTheGameWith5M but not
        // FinishTheGameWith3M.
        Win(200);
        Assert.Equal(0, PlayerData.g_tagPlayerData.m_nMyCoins);
        Assert.Equal(AchievementDataFile.AchievementState.Unfinished, AchievementDataFile.GetData()[(int)AchievementDataFile.AchievementType.FinishTheGameWith3M].eState);
        Assert.Equal(AchievementDataFile.AchievementState.Finished, AchievementDataFile.GetData()[(int)AchievementDataFile.AchievementType.FinishTheGameWith5M].eState);
        // Reloading the Game scene and dismissing the start message puts the same stage back in
        // Editor mode. The coin total is still 0, so the next assertion shows that a 90-second win
        // adds one coin.
        Fresh.Run("scene Game", "click " + G + "GameMessageDialog/Resume_Game_Button");
        Win(90);
        Assert.Equal(1, PlayerData.g_tagPlayerData.m_nMyCoins);
    }

    [Fact]
    public void NextStageStopsAtTheLastAndTheLastUnlocksHardMode()
    {
        Edit(20);
        TxtUserFile.ShowReview(false);
        Fresh.Run("click " + G + "Play_Button");
        // The ball is moved straight onto the stage's last end hole rather than played there; two
        // frames let the hit register.
        Ball().transform.position = Pos(Items().Last(i => i.m_clsItemCreatType == Type_.AI_End_Item_Hole));
        Fresh.Run("frames 2");
        // Clearing stage 20 unlocks hard mode.
        Assert.False(TxtSetingFile.IsLockHardMode());
        Fresh.Run("click " + G + "Next_Stage_Button");
        // Next stays at stage 20 and reloads the Game scene instead of moving past it.
        Assert.Equal(20, GlobalClass.GetScenceID());
        Assert.Equal("Game", Host.Scene);
    }

    [Fact]
    public void TimeRunningOutInPlayFailsAndCountsTheFailure()
    {
        Edit(2);
        TxtUserFile.ShowReview(false);
        // The conveyor carries the ball past its hole, so the stage can only end when the time
        // runs out.
        Divert();
        // The second pair of Play clicks restarts the run. After 600 + 1150 frames the game is
        // still running, yet 60 more frames end it, so the time limit falls between 1150 and 1210
        // frames after the last start. Fail relies on this window.
        Fresh.Run("click " + G + "Play_Button", "frames 600", "click " + G + "Play_Button", "click " + G + "Play_Button", "frames 1150");
        Assert.Equal(GameManager.Game_Type.Game, GameManager.GetCurModel());
        Fresh.Run("frames 60");
        Assert.True(Fresh.Active(G + "FailDialog"));
        Assert.Equal(GameManager.Game_Type.GameOver, GameManager.GetCurModel());
        Assert.True(Fresh.Find<AudioSource>("2DSound/AudioEffectList/FailSound").isPlaying);
        // Play was clicked three times, yet one failure and one game are counted.
        Assert.Equal(1, AchievementDataFile.GetData()[(int)AchievementDataFile.AchievementType.GameOverTimes50].nCurCount);
        Assert.Equal(1, AchievementDataFile.GetData()[(int)AchievementDataFile.AchievementType.GameTimes10].nCurCount);
        Fresh.NoErrors();
    }

    /// <summary>
    /// Fail: 1210 frames after a single Play are enough for a diverted ball to time out, as the
    /// test above shows.
    /// </summary>
    private static void Fail()
    {
        TxtUserFile.ShowReview(false);
        Divert();
        Fresh.Run("click " + G + "Play_Button", "frames 1210");
    }

    [Fact]
    public void RetryClearsThePlacedItemsAndTheTimeAndKeepsTheStage()
    {
        Edit(2);
        ItemCtrlBase ball = Ball();
        Vector3 vBall = Pos(ball);
        Place(Type_.AIWeight, 2, 0);
        Fail();
        // Retry must undo both the weight placed here and the conveyor placed by Fail.
        Fresh.Run("click " + G + "FailDialog/Retry_Button");
        Assert.Equal(GameManager.Game_Type.Editor, GameManager.GetCurModel());
        Assert.Null(Item(Type_.AIConveyor));
        Assert.Null(Item(Type_.AIWeight));
        // Each removed item goes back to the list, so both counts return to 1.
        Assert.Equal(1, Count(Type_.AIConveyor));
        Assert.Equal(1, Count(Type_.AIWeight));
        // The begin ball is back at its start position.
        Assert.Equal(vBall, Pos(ball));
        Assert.Single(Items(), i => i.m_clsItemType == ItemCtrlBase.ItemGameType.EndPoint);
        // The stage's own end point and its two obstacles stay, while everything the player placed
        // is removed.
        Assert.Equal(2, Fixtures().Length);
        // The game clock is reset to near zero.
        Assert.True(Menu().GetGameTime() < 0.1f);
        Assert.False(Fresh.Active(G + "FailDialog"));
    }

    [Fact]
    public void ReEditSpendsACoinAndGivesBackTheItemsUsedAndNoReturns()
    {
        string dir = Fresh.Start();
        // The conveyor and coins are set and saved before Edit(2, dir), so the new start in the
        // same directory begins with one conveyor in the package and three coins.
        TxtPlayerItemPackage.m_lstPackageItemList.SetData((int)Type_.AIConveyor, 1);
        PlayerData.g_tagPlayerData.m_nMyCoins = 3;
        GlobalClass.SaveAllFiles();
        Edit(2, dir);
        Place(Type_.AIConveyor, 2, -1);
        Fail();
        // Placing the conveyors drew the package's conveyor down to 0.
        Assert.Equal(0, TxtPlayerItemPackage.m_lstPackageItemList.GetData((int)Type_.AIConveyor));
        Fresh.Run("click " + G + "FailDialog/ReEdit_Button");
        // The ReEdit tip shows the three coins held before any is spent.
        Assert.Equal("3", Fresh.Find<UILabel>(G + "FailDialog_ReEdit_Tips/MyCoinPanel/Count").text);
        // Answering No spends nothing and returns to the fail dialog.
        Fresh.Run("click " + G + "FailDialog_ReEdit_Tips/No_Button");
        Assert.True(Fresh.Active(G + "FailDialog"));
        Fresh.Run("click " + G + "FailDialog/ReEdit_Button", "click " + G + "FailDialog_ReEdit_Tips/Yes_Button");
        Assert.Equal(GameManager.Game_Type.Editor, GameManager.GetCurModel());
        // Answering Yes returns to Editor mode with the package conveyor given back: 0 becomes 1.
        // One coin is spent, so 3 becomes 2, and the file already holds the new count.
        Assert.Equal(1, TxtPlayerItemPackage.m_lstPackageItemList.GetData((int)Type_.AIConveyor));
        Assert.Equal("2", Fresh.File(dir, "PlayerItemPackage.txt")[0]);
        Assert.False(Fresh.Active(G + "FailDialog_ReEdit_Tips"));
        Fresh.Run("click " + G + "Play_Button", "frames 1210", "click " + G + "FailDialog/Return_Main_Menu_Button");
        Assert.Equal("MainMenu", Host.Scene);
    }

    [Fact]
    public void PauseStopsTimeAndClosingResumesAndSaves()
    {
        string dir = Edit(2);
        // Pausing stops game time entirely.
        Fresh.Run("click " + G + "PauseButton");
        Assert.True(Fresh.Active(G + "PauseDialog"));
        Assert.Equal(0, Time.timeScale);
        // The pause dialog's sprite is picked from SuccessInfoTypeNameList by the stage's end
        // type.
        Assert.Equal(SuccessInfoData.SuccessInfoTypeNameList[(int)GameManager.GetGameEndType() - 26], Fresh.Find<UISprite>(G + "PauseDialog/Success_Info").spriteName);
        // The language is changed while the game is paused.
        TxtSetingFile.SetLanguageType("JP_");
        Fresh.Run("click " + G + "PauseDialog/Hide_Close_Button");
        Assert.False(Fresh.Active(G + "PauseDialog"));
        Assert.Equal(1, Time.timeScale);
        // Closing the dialog writes the language change to Setting.txt, on its seventh line.
        Assert.Equal("JP_", Fresh.File(dir, "Setting.txt")[6]);
        // Key 1 reopens the pause dialog, as the Escape key does further down.
        Fresh.Run("key 1");
        Assert.True(Fresh.Active(G + "PauseDialog"));
        Fresh.Run("click " + G + "PauseDialog/Retry_Button");
        // Retry from the pause dialog restores normal time, so the retried stage does not stay
        // frozen.
        Assert.Equal(1, Time.timeScale);
        Fresh.Run("key Escape", "click " + G + "PauseDialog/Return_Main_Menu_Button");
        Assert.Equal("MainMenu", Host.Scene);
        // Returning to the main menu leaves the placed items in GameEditItem.txt.
        Assert.NotEmpty(Fresh.File(dir, "GameEditItem.txt"));
    }

    [Fact]
    public void TheUguiClearanceAndPausePanelsCloseRetryAndReturn()
    {
        Fresh.Start();
        // In the UGUI panels, Start hides both the Clearance panel and the cover behind it.
        Fresh.Run("scene Game", "click UGUI/Clearance/Start");
        Assert.False(Fresh.Active("UGUI/Clearance") || Fresh.Active("UGUI/Cover"));
        // Retry on the Pause panel brings the Clearance panel back.
        Fresh.Run("click UGUI/Pause/Retry");
        Assert.True(Fresh.Active("UGUI/Clearance"));
        Fresh.Run("click UGUI/Pause/Close");
        Assert.False(Fresh.Active("UGUI/Pause"));
        // The scene is reloaded first so the Pause panel's Return button can be pressed.
        Fresh.Run("scene Game", "click UGUI/Pause/Return");
        Assert.Equal("MainMenu", Host.Scene);
    }

    [Fact]
    public void TheItemShopSellsItemsForCoinsIntoTheList()
    {
        string dir = Edit(2);
        PlayerData.g_tagPlayerData.m_nMyCoins = 3;
        // One frame lets the shop fill its list.
        Fresh.Run("click " + G + "ItemEditorPanle/Shop_Button", "frames 1");
        SItem[] items = Fresh.Find("UItems/ItemSelecter/Items/Viewport/Content").GetComponentsInChildren<SItem>();
        Assert.Equal(23, items.Length);
        // The shop pauses game time while it is open.
        Assert.Equal(0, Time.timeScale);
        Host.Click(items.Single(i => i.Itemid == Type_.AIConveyor).gameObject);
        Assert.True(Fresh.Active("UItems/ItemSelecter/SelCount"));
        // With three coins, each Plus costs one coin, so the count stops at 3 and the coins shown
        // drop to 0. The fourth press has no coin left to spend.
        for (int i = 0; i < 4; i++) Fresh.Run("click UItems/ItemSelecter/SelCount/Plus");
        Assert.Equal("3", Fresh.Find<Text>("UItems/ItemSelecter/SelCount/SelIconCount").text);
        Assert.Equal("0", Fresh.Find<Text>("UItems/ItemSelecter/Coin/Count").text);
        // Minus brings the selection down to 2, OK confirms it, and AddItems buys: 2 conveyors go
        // to the package and 1 coin remains.
        Fresh.Run("click UItems/ItemSelecter/SelCount/Minus", "click UItems/ItemSelecter/SelCount/OK", "click UItems/ItemSelecter/AddItems");
        Assert.Equal(2, TxtPlayerItemPackage.m_lstPackageItemList.GetData((int)Type_.AIConveyor));
        Assert.Equal("1", Fresh.File(dir, "PlayerItemPackage.txt")[0]);
        // The list count is 3: the stage's one conveyor plus the two bought.
        Assert.Equal(3, Count(Type_.AIConveyor));
        Assert.False(Fresh.Active("UItems/ItemSelecter"));
        Assert.Equal(1, Time.timeScale);
        Fresh.NoErrors();

        // bought without pressing OK first
        Fresh.Run("click " + G + "ItemEditorPanle/Shop_Button", "frames 1");
        // The SItem objects found on the first opening are still the ones clicked after the shop
        // reopens.
        Host.Click(items.Single(i => i.Itemid == Type_.AIConveyor).gameObject);
        // AddItems buys the selection even without OK: one more conveyor for the last coin, so the
        // package goes from 2 to 3 and the coins from 1 to 0.
        Fresh.Run("click UItems/ItemSelecter/SelCount/Plus", "click UItems/ItemSelecter/AddItems");
        Assert.Equal(0, PlayerData.g_tagPlayerData.m_nMyCoins);
        Assert.Equal(3, TxtPlayerItemPackage.m_lstPackageItemList.GetData((int)Type_.AIConveyor));
    }

    [Fact]
    public void TheReviewPromptCanBePostponedRefusedOrFollowed()
    {
        string dir = Edit(1);
        Win(10.5f);
        // The review prompt is left on here, so it shows in place of the victory dialog.
        Assert.True(Fresh.Active(G + "CommentDlg"));
        Assert.False(Fresh.Active(G + "VictoryDialog"));
        Fresh.Run("click " + G + "CommentDlg/Later_Button");
        Assert.True(Fresh.Active(G + "VictoryDialog"));
        // Choosing Later still awards the win's two coins and then shows the victory dialog.
        Assert.Equal(2, PlayerData.g_tagPlayerData.m_nMyCoins);
        Fresh.Run("scene Game", "click " + G + "GameMessageDialog/Resume_Game_Button");
        Win(10.5f);
        Fresh.Run("click " + G + "CommentDlg/NoWay_Button");
        // NoWay writes False to the third line of User.txt.
        Assert.Equal("False", Fresh.File(dir, "User.txt")[2]);
        // The prompt is switched back on so that the third win asks again.
        TxtUserFile.ShowReview(true);
        Fresh.Run("scene Game", "click " + G + "GameMessageDialog/Resume_Game_Button");
        Win(10.5f);
        Fresh.Run("click " + G + "CommentDlg/Review_Button");
        Assert.Equal("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID", Host.OpenedURLs.Last());
        // Following the store link turns the prompt off.
        Assert.False(TxtUserFile.IsShowReview());
    }
}
