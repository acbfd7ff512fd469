// The saved data files through GlobalClass, coins, item counts, achievement counting and Lgg's sprite names.
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void FirstStartWritesDefaultsAndTheNextStartReadsWhatWasSaved()
    {
        // Fresh.Start with no folder makes a new empty one, so this is a first start and each of
        // the five files must be written with its defaults.
        string dir = Fresh.Start();
        foreach (string name in new[] { "Setting.txt", "User.txt", "UserHard.txt", "PlayerItemPackage.txt", "AchievementData.txt" })
            Assert.NotEmpty(Fresh.File(dir, name));
        // The seventh line of Setting.txt holds the language prefix, and a first start writes UK_
        // there.
        Assert.Equal("UK_", Fresh.File(dir, "Setting.txt")[6]);

        TxtSetingFile.SetLanguageType("JP_");
        TxtUserFile.SetCurStageScores(3, 2);
        AchievementDataFile.AddEventNormal(AchievementDataFile.AchievementType.GameTimes10);
        // SaveAllFiles writes all three changes. The next start puts every static field back to
        // its first value, so the asserts below can only pass on what was read back from the
        // folder.
        GlobalClass.SaveAllFiles();

        // Passing the same folder makes this a restart rather than a first start.
        Fresh.Start(dir);
        Assert.Equal("JP_", TxtSetingFile.GetLanguageType());
        Assert.Equal(2, TxtUserFile.GetCurStageScores(3));
        // Entry 0 of the achievement data is expected to be GameTimes10, and the one event above
        // gives it a count of 1.
        Assert.Equal(1, AchievementDataFile.GetData()[0].nCurCount);
        Fresh.NoErrors();
    }

    [Fact]
    public void CoinsAddUpAndAreSaved()
    {
        string dir = Fresh.Start();
        GlobalClass.UpdateTotalScore(5);
        // 5 and then -1 give 4. The first line of PlayerItemPackage.txt shows the total was
        // written without any SaveAllFiles call.
        GlobalClass.UpdateTotalScore(-1);
        Assert.Equal(4, PlayerData.g_tagPlayerData.m_nMyCoins);
        Assert.Equal("4", Fresh.File(dir, "PlayerItemPackage.txt")[0]);
    }

    [Fact]
    public void ItemCountListsAddAndSubtractByItem()
    {
        ItemCountList a = new ItemCountList(), b = new ItemCountList();
        a.SetData(3, 5);
        a.AddData(3, 2);
        b.SetData(3, 4);
        b.SetData(34, 1);
        // a holds 7 for item 3 (set to 5, then 2 added) and b holds 4, so the sum is 11 and the
        // difference is 3. Item 34 is only in b, so a - b gives 0 - 1 = -1, and the negative count
        // is kept.
        ItemCountList sum = a + b, diff = a - b;
        Assert.Equal(11, sum.GetData(3));
        Assert.Equal(3, diff.GetData(3));
        Assert.Equal(-1, diff.GetData(34));
        // After DataClear, an item that was set reads back as 0.
        a.DataClear();
        Assert.Equal(0, a.GetData(3));
    }

    [Fact]
    public void AnAchievementFinishesAtItsCount()
    {
        Fresh.Start();
        // i runs from 1 to 9, so nine events are added, one short of the count of 10.
        for (int i = 1; i < 10; i++) AchievementDataFile.AddEventNormal(AchievementDataFile.AchievementType.GameTimes10);
        Assert.Equal(AchievementDataFile.AchievementState.Unfinished, AchievementDataFile.GetData()[0].eState);
        // The tenth event returns the new count, 10, and the state turns Finished.
        Assert.Equal(10, AchievementDataFile.AddEventNormal(AchievementDataFile.AchievementType.GameTimes10));
        Assert.Equal(AchievementDataFile.AchievementState.Finished, AchievementDataFile.GetData()[0].eState);
    }

    [Fact]
    public void ItemTypesCountFromTheSecondUseAndUtilitiesNever()
    {
        Fresh.Start();
        // A type's first use returns -2. The use that brings a type to two returns the new
        // UseItemTypeNum10 count (1 here). RotateArrow returns -1.
        Assert.Equal(-2, AchievementDataFile.AddEventUseItemData(ItemCtrlBase.ItemType.AIConveyor));
        Assert.Equal(1, AchievementDataFile.AddEventUseItemData(ItemCtrlBase.ItemType.AIConveyor));
        Assert.Equal(-2, AchievementDataFile.AddEventUseItemData(ItemCtrlBase.ItemType.AIConveyor_Anticlockwise));
        Assert.Equal(-1, AchievementDataFile.AddEventUseItemData(ItemCtrlBase.ItemType.RotateArrow));
        // The per-type tally counts every use, so it reads 2 here, while the third use below
        // returns -2 because this type was already counted.
        Assert.Equal(2, AchievementDataFile.m_tagItemUseData[(int)ItemCtrlBase.ItemType.AIConveyor]);
        Assert.Equal(-2, AchievementDataFile.AddEventUseItemData(ItemCtrlBase.ItemType.AIConveyor));
        // Three uses of AIConveyor and one of its anticlockwise kind bring only one type to two
        // uses, so the achievement count is 1.
        Assert.Equal(1, AchievementDataFile.GetData()[(int)AchievementDataFile.AchievementType.UseItemTypeNum10].nCurCount);
    }

    [Fact]
    public void JapaneseSpritesTakeTheirPrefixAndEnglishDropsIt()
    {
        Fresh.Start();
        Lgg lgg = Fresh.Find<Lgg>("Root2D");
        UISprite sprite = Fresh.Find<UISprite>("UI Root/Camera/Anchor/TermsDlg/TermsText");
        UnityEngine.UI.Image image = Fresh.Find<UnityEngine.UI.Image>("Canvas/MainMenu/Title");
        // SetLanguage changes the prefix that the static setSprite applies, and setSprite works on
        // both a UISprite and a UI Image.
        lgg.SetLanguage("JP_");
        Lgg.setSprite(sprite);
        Lgg.setSprite(image);
        Assert.Equal("JP_Ui_tiaokuan", sprite.spriteName);
        Assert.Equal("JP_Ui_biaoti", image.sprite.name);
        // Switching back to UK_ must strip the JP_ prefix from the current names rather than add a
        // second prefix.
        lgg.SetLanguage("UK_");
        Lgg.setSprite(sprite);
        Lgg.setSprite(image);
        Assert.Equal("Ui_tiaokuan", sprite.spriteName);
        Assert.Equal("Ui_biaoti", image.sprite.name);
    }
}
