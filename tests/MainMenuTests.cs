// The main menu's jobs, through the example's MainMenu scene.
using System.Linq;
using com.gardetro.water.drop;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    private const string A = "UI Root/Camera/Anchor/";

    // a game whose terms were agreed to, started anew with this seed
    private static string Agreed(int seed = 0)
    {
        string dir = Fresh.Start();
        // The button's path ends with a space, as the object is named in the scene.
        Fresh.Run("click " + A + "TermsDlg/AgreeButton ");
        // Reusing the folder makes the agreement load from Setting.txt. The seed applies to this
        // start.
        return Fresh.Start(dir, seed);
    }

    private static int AdSeed()
    {
        // Returns the first seed from 0 to 99 whose first Random.value is below 0.2, and throws if
        // there is none. The house-ad test expects such a seed to show the ad.
        return Enumerable.Range(0, 100).First(s => { UnityEngine.Random.InitState(s); return UnityEngine.Random.value < 0.2f; });
    }

    [Fact]
    public void TermsShowOnTheFirstStartUntilAgreedTo()
    {
        string dir = Fresh.Start();
        Assert.True(Fresh.Active(A + "TermsDlg"));
        // The detail button opens the terms page in the browser.
        Fresh.Run("click " + A + "TermsDlg/DetailButton");
        Assert.Equal("http://terms.example/sp/terms/", Host.OpenedURLs.Last());
        Fresh.Run("click " + A + "TermsDlg/AgreeButton ");
        Assert.False(Fresh.Active(A + "TermsDlg"));
        // Agreeing writes False to the eighth line of Setting.txt, and the next start keeps the
        // dialog hidden.
        Assert.Equal("False", Fresh.File(dir, "Setting.txt")[7]);
        Fresh.Start(dir);
        Assert.False(Fresh.Active(A + "TermsDlg"));
        Fresh.NoErrors();
    }

    [Fact]
    public void AStartWithoutTheAdShowsTheMenuAndTheBanner()
    {
        // With seed 0, the banner is set up and shown, the house-ad panel stays at x 2000 and no
        // sign-in happens.
        Agreed(0);
        Fresh.Run("frames 3");
        Assert.True(AdstirAPI.IsInit && AdstirAPI.IsBannerShown);
        Assert.True(Fresh.Active("Canvas/MainMenu"));
        Assert.Equal(2000, Fresh.Find(A + "AlleVanAds").transform.position.x);
        Assert.False(NativeUtils.SignedIn);
    }

    [Fact]
    public void TheHouseAdComesFromTheServerSignsInAndReportsItsClickAndClose()
    {
        // With the seed from AdSeed, the house-ad panel comes to x 0 with a loaded texture, and
        // sign-in is done.
        Agreed(AdSeed());
        Fresh.Run("frames 3");
        Assert.Equal(0, Fresh.Find(A + "AlleVanAds").transform.position.x);
        Assert.NotNull(Fresh.Find<UITexture>(A + "AlleVanAds/Adv_Texture").mainTexture);
        Assert.True(NativeUtils.SignedIn);
        Fresh.Run("click " + A + "AlleVanAds/Show_Ads_Button");
        Assert.Equal(AdServer.AD_LINK, Host.OpenedURLs.Last());
        Fresh.Run("click " + A + "AlleVanAds/Close_Button");
        Assert.False(Fresh.Active(A + "AlleVanAds"));
        // The click and the close each send one report for the ad's uuid, told apart by r.
        Assert.Contains("uuid=" + AdServer.AD_UUID + "&r=1", Player.AdServer.Reports);
        Assert.Contains("uuid=" + AdServer.AD_UUID + "&r=2", Player.AdServer.Reports);
        Fresh.NoErrors();
    }

    [Fact]
    public void StartPlaysTheCurrentStage()
    {
        Fresh.Start();
        // Start loads the current stage, and stage 2's first item is expected at y -2.5.
        GlobalClass.SetScenceID(2);
        Fresh.Run("click Canvas/MainMenu/StartButton");
        Assert.Equal("Game", Host.Scene);
        Assert.Equal(-2.5f, MapManager.m_lstItemData[0].vPos.y);
        Fresh.NoErrors();
    }

    [Fact]
    public void StageButtonsShowTheirNumberAndStartTheirStage()
    {
        Fresh.Start();
        // Stage 12's button shows two digit sprites. The path part "NumberMgr " has a trailing
        // space, as in the scene.
        Assert.Equal("numbers_1", Fresh.Find<UISprite>(A + "StageListDlg/Stage12/NumberMgr /Number1").spriteName);
        Assert.Equal("numbers_2", Fresh.Find<UISprite>(A + "StageListDlg/Stage12/NumberMgr /Number2").spriteName);
        Fresh.Run("click " + A + "StageListDlg/Stage3");
        Assert.Equal("Game", Host.Scene);
        Assert.Equal(3, GlobalClass.GetScenceID());
    }

    [Fact]
    public void ChargeLockedStagesOpenTheUnlockDialogAndStayLockedUnpaid()
    {
        Fresh.Start();
        // In normal mode, stage 4 is open and stage 5 carries the charge lock.
        Assert.False(Fresh.Active(A + "StageListDlg/Stage4/ChargeLockIcon"));
        Assert.True(Fresh.Active(A + "StageListDlg/Stage5/ChargeLockIcon"));
        Fresh.Run("click " + A + "StageListDlg/Stage5");
        Assert.True(Fresh.Active(A + "StageListDlg/UnlockDlg"));
        // Yes sends the purchase request. With no paid answer the unlock stays off, and after
        // Cancel stage 5 still does not leave the main menu.
        Fresh.Run("click " + A + "StageListDlg/UnlockDlg/Yes_Button");
        Assert.Contains("android.test.purchased", GooglePlayIABPlugin.Requests);
        Assert.False(TxtUserHardModeFile.IsChargeUnLock());
        Fresh.Run("click " + A + "StageListDlg/UnlockDlg/Cancel_Button", "click " + A + "StageListDlg/Stage5");
        Assert.Equal("MainMenu", Host.Scene);
    }

    [Fact]
    public void HardModeLocksFromItsOwnStageAndAChargeUnlockOpensAll()
    {
        string dir = Fresh.Start();
        TxtSetingFile.SetGameMode(TxtSetingFile.GameMode.Hard);
        GlobalClass.SaveAllFiles();
        // Hard mode is read at start, and there the lock begins at stage 6 instead of 5.
        Fresh.Start(dir);
        Assert.False(Fresh.Active(A + "StageListDlg/Stage5/ChargeLockIcon"));
        Assert.True(Fresh.Active(A + "StageListDlg/Stage6/ChargeLockIcon"));
        // The charge unlock, saved and read back, clears the lock as far as stage 20.
        TxtUserHardModeFile.ChargeUnLock(true);
        GlobalClass.SaveAllFiles();
        Fresh.Start(dir);
        Assert.False(Fresh.Active(A + "StageListDlg/Stage20/ChargeLockIcon"));
    }

    [Fact]
    public void JapaneseIsSavedAndAppliedAtTheNextStart()
    {
        string dir = Fresh.Start();
        // Choosing Jp changes the language type, renames the title sprite and writes JP_ to the
        // seventh line of Setting.txt straight away.
        Fresh.Run("click Canvas/MainMenu/OptionButton", "click Canvas/SettingDlg/Jp", "click Canvas/SettingDlg/Close");
        Assert.Equal(Lgg.LanguageType.JP, Lgg.s_LanguageType);
        Assert.Equal("JP_Ui_biaoti", Fresh.Find<Image>("Canvas/MainMenu/Title").sprite.name);
        Assert.Equal("JP_", Fresh.File(dir, "Setting.txt")[6]);
        Fresh.Start(dir);
        Assert.Equal(Lgg.LanguageType.JP, Lgg.s_LanguageType);
        Assert.Equal("JP_Ui_shezhi", Fresh.Find<UISprite>(A + "SettingDlg/Setting_Title").spriteName);
        // After the restart the UK button in the settings dialog switches back and strips the
        // prefix.
        Fresh.Run("click " + A + "SettingDlg/Language_Seting/Uk_LG_Button");
        Assert.Equal(Lgg.LanguageType.UK, Lgg.s_LanguageType);
        Assert.Equal("Ui_shezhi", Fresh.Find<UISprite>(A + "SettingDlg/Setting_Title").spriteName);
        Fresh.NoErrors();
    }

    [Fact]
    public void SoundSwitchesSetTheVolumesAndAreSaved()
    {
        string dir = Fresh.Start();
        AudioSource music = Fresh.Find<AudioSource>("2DSound/BGList/BGM"), effect = Fresh.Find<AudioSource>("2DSound/AudioEffectList/Click");
        // The mute toggle sets both volumes to 0.
        Fresh.Run("click Canvas/MainMenu/MuteToggle");
        Assert.Equal(0, music.volume + effect.volume);
        Assert.Equal("Ui_yinyue_guan", Fresh.Find<Image>("Canvas/MainMenu/MuteToggle").sprite.name);
        Fresh.Start(dir);
        music = Fresh.Find<AudioSource>("2DSound/BGList/BGM");
        effect = Fresh.Find<AudioSource>("2DSound/AudioEffectList/Click");
        // After the restart, the volumes are still 0 and the toggle reads off.
        Assert.Equal(0, music.volume + effect.volume);
        Assert.False(Fresh.Find<Toggle>("Canvas/MainMenu/MuteToggle").isOn);
        // The OFF button turns the sound on, so both volumes reach 1 and their sum is 2.
        Fresh.Run("click " + A + "SettingDlg/AudioSetting/Audio_Switch_Button_OFF");
        Assert.Equal(2, music.volume + effect.volume);
        Assert.Equal("Ui_yinliangon", Fresh.Find<UISprite>(A + "SettingDlg/AudioSetting/Audio_Switch_State").spriteName);
        // The OFF and then ON clicks on the second switch end with both volumes at 0 again and the
        // OFF button shown.
        Fresh.Run("click " + A + "SettingDlg/AudioSettinGear/Audio_Switch_Button_OFF", "click " + A + "SettingDlg/AudioSettinGear/Audio_Switch_Button_ON");
        Assert.Equal(0, music.volume + effect.volume);
        Assert.True(Fresh.Active(A + "SettingDlg/AudioSettinGear/Audio_Switch_Button_OFF"));
        Fresh.Run("click " + A + "SettingDlg/Yes_Button");
        Assert.False(Fresh.Active(A + "SettingDlg"));
        // Yes closes the dialog and writes False to the third line of Setting.txt.
        Assert.Equal("False", Fresh.File(dir, "Setting.txt")[2]);
    }

    [Fact]
    public void TheCoinShopStaysUnpaidUnlessTheBillingAnswersPaid()
    {
        string dir = Fresh.Start();
        PlayerData.g_tagPlayerData.m_nMyCoins = 5;
        // Coins are set directly to 5. The first Buy30 is unpaid, so the count stays 5 while the
        // price shows 0.99.
        Fresh.Run("click Canvas/MainMenu/ShopButton", "click Canvas/Shop/Buy30");
        Assert.Equal("0.99", Fresh.Find<Text>("Canvas/Shop/Buy30/Price30").text);
        Assert.Equal("5", Fresh.Find<Text>("Canvas/Shop/Coins/Count").text);
        Assert.Equal(5, PlayerData.g_tagPlayerData.m_nMyCoins);
        GooglePlayIABPlugin.AnswerPaidForTest(true);
        // Once the billing answers paid, Buy100 and Buy30 add 100 and 30: 5 + 100 + 30 = 135,
        // which is shown and saved.
        Fresh.Run("click Canvas/Shop/Buy100", "click Canvas/Shop/Buy30");
        Assert.Equal(135, PlayerData.g_tagPlayerData.m_nMyCoins);
        Assert.Equal("135", Fresh.Find<Text>("Canvas/Shop/Coins/Count").text);
        Assert.Equal("135", Fresh.File(dir, "PlayerItemPackage.txt")[0]);
    }

    [Fact]
    public void JapanesePricesAreInYen()
    {
        Fresh.Start();
        Fresh.Run("click Canvas/MainMenu/OptionButton", "click Canvas/SettingDlg/Jp", "click Canvas/MainMenu/ShopButton");
        // In Japanese, the prices show 120 and 360.
        Assert.Equal("120", Fresh.Find<Text>("Canvas/Shop/Buy30/Price30").text);
        Assert.Equal("360", Fresh.Find<Text>("Canvas/Shop/Buy100/Price100").text);
    }

    [Fact]
    public void HelpPagesTurnToTheLastAndClose()
    {
        Fresh.Start();
        Fresh.Run("click Canvas/MainMenu/HelpButton");
        // Each swipe left moves one page. The three moves reach -3408, and the fourth swipe meets
        // the last page and logs PageEnd once.
        for (int i = 0; i < 4; i++) Fresh.Run("down 900 300", "move 500 300", "up 300 300");
        Assert.Equal(-3408, Fresh.Find("Canvas/HelpDlg/Scroll View/Viewport/Content").transform.localPosition.x);
        Assert.Single(Host.Log, "PageEnd");
        // A swipe right goes back one page to -2272, so each page is 1136 wide (3 × 1136 = 3408).
        Fresh.Run("down 300 300", "move 700 300", "up 900 300");
        Assert.Equal(-2272, Fresh.Find("Canvas/HelpDlg/Scroll View/Viewport/Content").transform.localPosition.x);
        Fresh.Run("click Canvas/HelpDlg/Scroll View/Close");
        Assert.False(Fresh.Active("Canvas/HelpDlg"));
    }

    [Fact]
    public void MoreGamesOpensTheStoreAndAchievementsSignInFirst()
    {
        Fresh.Start();
        // Achievements sign in first: at 30 frames no screen is shown, and by 70 frames the player
        // is signed in and the achievements screen appears.
        Fresh.Run("click Canvas/MainMenu/AchivementButton", "frames 30");
        Assert.Null(NativeUtils.ShownScreen);
        Fresh.Run("frames 40");
        Assert.True(NativeUtils.SignedIn);
        Assert.Equal("achievements", NativeUtils.ShownScreen);
        // 70 frames after the More Games click, the store page is open, VisitMoreGame is finished
        // and unlocked, and g_bUnlockAchiv reads false.
        Fresh.Run("click Canvas/MainMenu/MoreGameButton", "frames 70");
        Assert.Equal("https://play.google.com/store/apps/developer?id=SampleStudio", Host.OpenedURLs.Last());
        Assert.Equal(AchievementDataFile.AchievementState.Finished, AchievementDataFile.GetData()[(int)AchievementDataFile.AchievementType.VisitMoreGame].eState);
        Assert.Contains("GOOGLE_ACHIEVEMENT_VisitMoreGame", NativeUtils.UnlockedAchievements);
        Assert.False(GlobalClass.g_bUnlockAchiv);
    }

    [Fact]
    public void KeyOneOrEscapeShowsTheExitDialog()
    {
        Fresh.Start();
        Fresh.Run("key 1");
        Assert.True(Fresh.Active(A + "UIMainScene/ExitDlg"));
        // The dialog is hidden by hand, so the next check shows that Escape opens it on its own.
        Fresh.Find(A + "UIMainScene/ExitDlg").SetActive(false);
        Fresh.Run("key Escape");
        Assert.True(Fresh.Active(A + "UIMainScene/ExitDlg"));
    }

    [Fact]
    public void TheSettingsDialogClosesAndSaves()
    {
        string dir = Fresh.Start();
        // Closing the settings dialog saves the files, so the language set directly here reaches
        // the seventh line of Setting.txt.
        TxtSetingFile.SetLanguageType("JP_");
        Fresh.Run("click " + A + "SettingDlg/Hide_Close_Button");
        Assert.False(Fresh.Active(A + "SettingDlg"));
        Assert.Equal("JP_", Fresh.File(dir, "Setting.txt")[6]);
    }
}
