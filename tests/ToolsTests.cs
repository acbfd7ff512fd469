// The stage file writer, the Excel reader, the test menu, game services, achievements and the flippers.
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using com.gardetro.water.drop;
using UnityEngine;
using Xunit;
using static Stage;

public class ToolsTests
{
    /// <summary>
    /// A: the path prefix for objects under the UI anchor in the TestMenu scene.
    /// </summary>
    private const string A = "UI Root/Camera/Anchor/";

    [Fact]
    public void KeyThreeWritesTheStageToItsFile()
    {
        // The asset tree is copied into a temporary directory, so the stage file that key 3 writes
        // lands in the copy and not in the repository's assets.
        string assets = Path.Combine(Player.RepoRoot, "002_Assets", "src", "Assets"), data = Directory.CreateTempSubdirectory("assets").FullName;
        foreach (string f in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(data, Path.GetRelativePath(assets, f));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(f, copy);
        }
        Fresh.Start();
        Host.DataPath = data;
        GlobalClass.SetScenceID(2);
        Fresh.Run("scene Game");
        // The stage file is deleted so that the lines read below can only be ones that key 3
        // wrote.
        File.Delete(Path.Combine(data, "Stages/Stage2.txt"));
        Fresh.Run("key 3");
        string[] lines = File.ReadAllLines(Path.Combine(data, "Stages/Stage2.txt"));
        // The written file has 19 lines; only its first seven are checked value by value.
        Assert.Equal(new[] { "3", "26", "-4.9", "-2.5", "0", "0.5", "0.5" }, lines.Take(7));
        Assert.Equal(19, lines.Length);

        // written on a machine whose numbers take a decimal comma, the file reads the same
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // A second write runs under a culture that formats numbers with a decimal comma. Every
        // line must still match, so a value such as -4.9 keeps its point.
        Fresh.Run("key 3");
        Assert.Equal(lines, File.ReadAllLines(Path.Combine(data, "Stages/Stage2.txt")));
    }

    [Fact]
    public void TheExcelReaderLogsTheStageSheetCellByCell()
    {
        Fresh.Start();
        Fresh.Run("scene NewBehaviourScript");
        // The reader logs the sheet name and then each cell in order. The eleven log entries after
        // the name cover the header row and the start of the first data row.
        int i = Host.Log.ToList().IndexOf("Stage1");
        Assert.True(i >= 0);
        Assert.Equal(new[] { "Name", "ID", "X", "Y", "Rot", "ScaleX", "ScaleY", "AI_End_Item_Hole", "26", "-490", "240" }, Host.Log.Skip(i + 1).Take(11));
        Fresh.NoErrors();

        // a workbook made here: a number, a blank cell and a fraction
        string data = Directory.CreateTempSubdirectory("assets").FullName;
        // File.Copy does not create folders, so the Stages folder is made first.
        Directory.CreateDirectory(Path.Combine(data, "Stages"));
        File.Copy(Path.Combine(Host.DataPath, "Stages/Stage1.xlsx"), Path.Combine(data, "Stages/Stage1.xlsx"));
        // An .xlsx file is a zip archive. The first worksheet is replaced with one row: -490 in
        // A1, an empty B1 and 0.5 in C1.
        using (ZipArchive xlsx = ZipFile.Open(Path.Combine(data, "Stages/Stage1.xlsx"), ZipArchiveMode.Update))
        {
            xlsx.GetEntry("xl/worksheets/sheet1.xml").Delete();
            using (StreamWriter sheet = new StreamWriter(xlsx.CreateEntry("xl/worksheets/sheet1.xml").Open()))
                sheet.Write("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData><row r=\"1\">" +
                            "<c r=\"A1\"><v>-490</v></c><c r=\"B1\"/><c r=\"C1\"><v>0.5</v></c></row></sheetData></worksheet>");
        }
        Host.DataPath = data;
        Fresh.Run("scene NewBehaviourScript");
        // The empty cell is logged as an empty string and the fraction as 0.5, each in column
        // order after the sheet name.
        Assert.Equal(new[] { "Stage1", "-490", "", "0.5" }, Host.Log.TakeLast(4));
    }

    [Fact]
    public void TheTestMenuStartsTheStageAndSpeedsItsInputsName()
    {
        Fresh.Start();
        Fresh.Run("scene TestMenu");
        // The typed stage ID and speed are applied when Start is pressed.
        Fresh.Run("type " + A + "TestMenu/StageIDInput 4", "type " + A + "TestMenu/SpeedInput 2.5", "click " + A + "TestMenu/StartButton");
        Assert.Equal("Game", Host.Scene);
        Assert.Equal(4, GlobalClass.GetScenceID());
        Assert.Equal(2.5f, Gravity.m_fSpeed);
        // The typed speed goes to m_fSpeed; m_fTestScaleSpeed stays 1.
        Assert.Equal(1, Gravity.m_fTestScaleSpeed);
    }

    [Fact]
    public void TheTestMenuLocksStagesShowsTheLeaderboardAndFloatsItsMessages()
    {
        Fresh.Start();
        // The unlock flag is set beforehand, so the test can see the lock button clear it.
        TxtUserHardModeFile.ChargeUnLock(true);
        Fresh.Run("scene TestMenu", "click " + A + "TestMenu/LockStageButton");
        Assert.False(TxtUserHardModeFile.IsChargeUnLock());
        // Locking the stages also sends a purchase request.
        Assert.Contains("android.test.purchased", GooglePlayIABPlugin.Requests);
        UILabel message = Fresh.Find(A + "BoardMessagePoint").GetComponentInChildren<UILabel>();
        Assert.Equal("OnLockStageButtonDown: ChargeUnLock!!!", message.text);
        float y = message.transform.position.y;
        // Seventy frames after two more messages, the first label has moved upward.
        Fresh.Run("click " + A + "TestMenu/SetSpeedButton", "click " + A + "TestMenu/RankingListButton", "frames 70");
        Assert.True(message.transform.position.y > y);
        Assert.Equal(new[] { "OnLockStageButtonDown: ChargeUnLock!!!", "SetSpeedButton!!!", "ShowLeaderBoardUI!!!" },
                     Fresh.Find(A + "BoardMessagePoint").GetComponentsInChildren<UILabel>().Select(l => l.text));
        Assert.Equal("leaderboards", NativeUtils.ShownScreen);
        // After 130 more frames, all three messages are gone.
        Fresh.Run("frames 130");
        Assert.Empty(Fresh.Find(A + "BoardMessagePoint").GetComponentsInChildren<UILabel>());
    }

    [Fact]
    public void AWinSendsTheScoreAndFinishedAchievementsAfterTheirDelayWhenSignedIn()
    {
        Edit(1);
        TxtUserFile.ShowReview(false);
        Fresh.Run("click " + G + "Play_Button", "frames 90");
        // A win while signed out sends no score.
        Assert.Empty(NativeUtils.Scores);
        usegoogle.UserSignIn();
        Fresh.Run("scene Game", "click " + G + "GameMessageDialog/Resume_Game_Button", "click " + G + "Play_Button", "frames 90");
        // After signing in, the score is still not sent at the moment of the win.
        Assert.Empty(NativeUtils.Scores);
        Fresh.Run("frames 70");
        // The score arrives within the next 70 frames.
        Assert.Equal(1, NativeUtils.Scores["GOOGLE_LEADERBOARD_ID"]);
        Assert.Empty(NativeUtils.UnlockedAchievements);
        Fresh.Run("frames 60");
        // The first achievement follows 60 frames after the score, and each later one comes after
        // another 60 frames.
        Assert.Equal(new[] { "GOOGLE_ACHIEVEMENT_ID_1" }, NativeUtils.UnlockedAchievements);
        Fresh.Run("frames 60");
        Assert.Contains("GOOGLE_ACHIEVEMENT_FinishTheGameWith3M", NativeUtils.UnlockedAchievements);
        // GameTimes10 has counted only this stage's games and is not finished, so it is not sent.
        Assert.DoesNotContain("GOOGLE_ACHIEVEMENT_GameTimes10", NativeUtils.UnlockedAchievements);
        Fresh.NoErrors();
    }

    [Fact]
    public void AchievementsCountGamesFailuresAndItemTypesAndAreSaved()
    {
        string dir = Edit(2);
        TxtUserFile.ShowReview(false);
        Divert();
        // A Retry sits between the two timed-out games, and each game places its own diverting
        // conveyor.
        Fresh.Run("click " + G + "Play_Button", "frames 1210", "click " + G + "FailDialog/Retry_Button");
        Divert();
        Fresh.Run("click " + G + "Play_Button", "frames 1210");
        AchievementDataFile.AchievementData_T[] data = AchievementDataFile.GetData();
        Assert.Equal(2, data[(int)AchievementDataFile.AchievementType.GameTimes10].nCurCount);
        Assert.Equal(2, data[(int)AchievementDataFile.AchievementType.GameOverTimes50].nCurCount);
        // Only conveyors were placed, so a single item type is counted.
        Assert.Equal(1, data[(int)AchievementDataFile.AchievementType.UseItemTypeNum10].nCurCount);
        GlobalClass.SaveAllFiles();
        // After the save, the first line of AchievementData.txt holds the count of 2.
        Assert.Equal("2", Fresh.File(dir, "AchievementData.txt")[0]);
    }

    [Fact]
    public void ArrowKeysSwingTheirFlipperAndPlayItsSound()
    {
        Fresh.Start();
        Fresh.Run("scene Flipper", "frames 1");
        Rigidbody left = Fresh.Find<Rigidbody>("LeftFlipper"), right = Fresh.Find<Rigidbody>("RightFlipper");
        // At rest, the two flippers spin in opposite directions, +7 and -7 about Y.
        Assert.Equal(new Vector3(0, 7, 0), left.angularVelocity);
        Assert.Equal(new Vector3(0, -7, 0), right.angularVelocity);
        Fresh.Run("hold LeftArrow", "frames 1");
        // Holding the left arrow reverses the left flipper and plays its sound.
        Assert.Equal(new Vector3(0, -7, 0), left.angularVelocity);
        Assert.True(Fresh.Find<AudioSource>("LeftFlipper").isPlaying);
        Fresh.Run("release LeftArrow", "hold RightArrow", "frames 1");
        // Releasing the key returns the left flipper to +7; holding the right arrow turns the
        // right flipper to +7.
        Assert.Equal(new Vector3(0, 7, 0), left.angularVelocity);
        Assert.Equal(new Vector3(0, 7, 0), right.angularVelocity);
    }

    [Fact]
    public void AFlipperWithoutItsKeyboardSwingsOnlyWhenToldTo()
    {
        Fresh.Start();
        Fresh.Run("scene Flipper", "frames 1");
        LeftFlipper flipper = Fresh.Find<LeftFlipper>("LeftFlipper");
        // With the keyboard turned off, the arrow key leaves the flipper at rest.
        flipper.UseKeyBoard(false);
        Fresh.Run("hold LeftArrow", "frames 1");
        Assert.Equal(new Vector3(0, 7, 0), flipper.GetComponent<Rigidbody>().angularVelocity);
        Fresh.Run("release LeftArrow");
        // SetKeyDwon(true) swings the flipper as the key would, sound included.
        flipper.SetKeyDwon(true);
        Fresh.Run("frames 1");
        Assert.Equal(new Vector3(0, -7, 0), flipper.GetComponent<Rigidbody>().angularVelocity);
        Assert.True(flipper.GetComponent<AudioSource>().isPlaying);
    }
}
