// The scenes as Unity would load them, built in code. Every object path, child name and public field that the
// scripts look up is here, with the names exactly as the code spells them.
using UnityEngine;
using UnityEngine.UI;
using static Build;

internal static partial class Scenes
{
    /// <summary>
    /// Player.Start calls this before its first LoadScene; each builder is stored under the name
    /// that a "scene NAME" command or SceneManager.LoadScene must use, and it runs afresh on every
    /// load.
    /// </summary>
    internal static void Register()
    {
        // the project's layer collision matrix: the background (layer 8) meets nothing
        Physics2D.IgnoreLayerCollision(BG_LAYER, 0);
        Physics2D.IgnoreLayerCollision(BG_LAYER, BG_LAYER);
        Host.RegisterScene("MainMenu", MainMenu);
        Host.RegisterScene("Game", Game);
        Host.RegisterScene("Flipper", Flipper);
        Host.RegisterScene("TestMenu", TestMenu);
        Host.RegisterScene("NewBehaviourScript", NewBehaviourScript);
    }

    private static Lgg Languages()
    {
        // Root2D is a scene root that holds the Lgg; the UK asset is assigned to both uk and
        // languageType, so languageType starts out as the same asset as uk.
        Lgg lgg = Go("Root2D", null, typeof(Lgg)).Get<Lgg>();
        lgg.uk = lgg.languageType = Asset("Language/UK.txt");
        lgg.jp = Asset("Language/JP.txt");
        lgg.ch = Asset("Language/CN.txt");
        return lgg;
    }

    // an NGUI number: UIScore over its digit sprites Number1 (first digit, leftmost), Number2, ...
    private static GameObject Score(string name, GameObject parent, int nDigits)
    {
        GameObject go = Go(name, parent, typeof(UIScore));
        UIScore score = go.Get<UIScore>();
        // The digit count and the sprites built below must agree: two digits give Number1 at x 0
        // and Number2 at x 30, and each starts on numbers_0.
        score.m_nMaxScoreCount = nDigits;
        score.m_strScoreSPritName = "numbers_";
        for (int i = 1; i <= nDigits; i++) Sprite("Number" + i, go, "numbers_0").At(30 * (i - 1), 0);
        return go;
    }

    private static void MainMenu()
    {
        Go("GlobalClass", null, typeof(GlobalClass));
        Lgg lgg = Languages();
        GameObject camera = MainCamera(typeof(GoogleAPI), typeof(IOSAPI));
        GameObject effects;
        // Sounds hands back the effects parent through its out parameter, and the Click sound is
        // built under it.
        Sounds(out effects);
        Sound("Click", effects);
        GameObject anchor = Anchor();

        // NGUI
        GameObject mainScene = Go("UIMainScene", anchor, typeof(UIMainScene), typeof(AdsDlg));
        Go("ExitDlg", mainScene, typeof(BaseMenu)).Off();

        GameObject terms = Go("TermsDlg", anchor, typeof(TermsDlg));
        NButton("DetailButton", terms, "Ui_anniu_xiangqing");
        // The name keeps its trailing space; the retries in Player.Find let a command leave the
        // space off.
        NButton("AgreeButton ", terms, "Ui_anniu_tongyi");
        Sprite("TermsText", terms, "Ui_tiaokuan");

        // the house ad waits off the screen until it is shown
        GameObject ads = Go("AlleVanAds", anchor, typeof(AlleVanAds), typeof(MainSceneInit)).At(2000, 0);
        // Reads Player.AdServer, which Player.Start creates before it registers and loads the
        // scenes; building MainMenu with no server set would hit a null reference here.
        ads.Get<MainSceneInit>().m_strAdServer = Player.AdServer.Url;
        NButton("Show_Ads_Button", ads, "Ui_guanggao");
        NButton("Close_Button", ads, "Ui_anniu_guanbi");
        Go("Adv_Texture", ads, typeof(UITexture));

        GameObject setting = Go("SettingDlg", anchor, typeof(SettingDlg));
        NButton("Hide_Close_Button", setting, "Ui_anniu_guanbi");
        NButton("Yes_Button", setting, "Ui_anniu_queding");
        GameObject language = Sprite("Language_Seting", setting, "Ui_yuyan");
        language.AddComponent<LanguageSetting>();
        NButton("JP_LG_Button", language, "Ui_anniu_riyu");
        NButton("Uk_LG_Button", language, "Ui_anniu_yingyu");
        Sprite("Setting_Title", setting, "Ui_shezhi");
        // AudioSetting and AudioSettinGear both have children named Audio_Switch_Button_ON and
        // Audio_Switch_Button_OFF, and SettingDlg also names the UGUI dialog under Canvas, so a
        // path has to name the parent to pick one of them.
        GameObject audio = Go("AudioSetting", setting, typeof(AudioSetting));
        NButton("Audio_Switch_Button_ON", audio, "Ui_anniu_kai");
        NButton("Audio_Switch_Button_OFF", audio, "Ui_anniu_guan");
        Sprite("Audio_Switch_State", audio, "Ui_yinliangon");
        GameObject gear = Go("AudioSettinGear", setting, typeof(AudioSettinGear));
        NButton("Audio_Switch_Button_ON", gear, "Ui_chilun_kai");
        NButton("Audio_Switch_Button_OFF", gear, "Ui_chilun_guan");

        GameObject stages = Go("StageListDlg", anchor, typeof(StageListDlg));
        for (int i = 1; i <= 20; i++)
        {
            // i runs from 1 to 20: i = 1 gives At(-450, 0), i = 10 gives At(450, 0), i = 11 gives
            // At(-450, -100) and i = 20 gives At(450, -100).
            GameObject button = NButton("Stage" + i, stages, "Ui_guanka").At(-450 + 100 * ((i - 1) % 10), (i - 1) / 10 * -100);
            button.AddComponent<SelectStageButton>();
            // Each stage button gets a two-digit score whose name ends in a space.
            Score("NumberMgr ", button, 2);
            Sprite("ChargeLockIcon", button, "Ui_suo");
        }
        GameObject unlock = Go("UnlockDlg", stages, typeof(UnlockDlg)).Off();
        NButton("Hide_Close_Button", unlock, "Ui_anniu_guanbi");
        NButton("Cancel_Button", unlock, "Ui_anniu_quxiao");
        NButton("Yes_Button", unlock, "Ui_anniu_goumai");
        Sprite("Text", unlock, "Ui_jiesuo_shuoming");

        // UGUI
        GameObject canvas = Go("Canvas", null, typeof(RectTransform));
        // The UGUI half starts at its own root, Canvas; each UGUI script built here gets m_bUGUI
        // set, and its buttons call the script's methods directly.
        UIMainMenu menu = Go("MainMenu", canvas, typeof(RectTransform), typeof(UIMainMenu)).Get<UIMainMenu>();
        menu.m_bUGUI = true;
        menu.MusicOnN = Art("Ui_yinyue_kai");
        menu.MusicOnP = Art("Ui_yinyue_kai_an");
        menu.MusicOffN = Art("Ui_yinyue_guan");
        menu.MusicOffP = Art("Ui_yinyue_guan_an");
        Image("Title", menu.gameObject, "Ui_biaoti");
        Button("StartButton", menu.gameObject, "Ui_anniu_kaishi", menu.OnStartClicked);
        Button("ShopButton", menu.gameObject, "Ui_anniu_shangdian", menu.OnShopClicked);
        Button("OptionButton", menu.gameObject, "Ui_anniu_shezhi", menu.OnOptionClicked);
        Button("HelpButton", menu.gameObject, "Ui_anniu_bangzhu", menu.OnHelpClicked);
        Button("MoreGameButton", menu.gameObject, "Ui_anniu_gengduo", menu.OnMoreGameClicked);
        Button("AchivementButton", menu.gameObject, "Ui_anniu_chengjiu", menu.OnAchivementClicked);
        GameObject mute = Image("MuteToggle", menu.gameObject, "Ui_yinyue_kai");
        Toggle toggle = mute.AddComponent<Toggle>();
        toggle.image = mute.Get<Image>();
        toggle.onValueChanged.AddListener(bOn =>
        {
            menu.SetMuteButton(toggle);
            menu.Mute = bOn;
        });

        GameObject shopDlg = Go("Shop", canvas, typeof(RectTransform), typeof(UIShop)).Off();
        UIShop shop = shopDlg.Get<UIShop>();
        shop.m_bUGUI = true;
        Image("Title", shopDlg, "Ui_shangdian");
        Image("Notice", shopDlg, "Ui_shangdian_shuoming");
        // Each price Text is a child of its buy button and is stored on the shop; the two buttons
        // call BuyItem with their product id strings.
        shop.Price30 = Text("Price30", Button("Buy30", shopDlg, "Ui_anniu_jinbi30", () => shop.BuyItem("com.allevan.karakuri_coin30")), "").Get<Text>();
        shop.Price100 = Text("Price100", Button("Buy100", shopDlg, "Ui_anniu_jinbi100", () => shop.BuyItem("com.allevan.karakuri_coin100")), "").Get<Text>();
        // Coin and Coins each hold a child named Money, so a path to either Money has to include
        // its parent.
        Image("Money", Go("Coin", shopDlg, typeof(RectTransform)), "Ui_jinbi");
        GameObject coins = Go("Coins", shopDlg, typeof(RectTransform), typeof(MenuCoin));
        Image("Money", coins, "Ui_jinbi_duo");
        Text("Count", coins, "0");
        shop.coin = coins.Get<MenuCoin>();
        Button("Close", shopDlg, "Ui_anniu_guanbi", shop.CloseShop);
        // Both platform APIs on the camera get the same UIShop.
        camera.Get<GoogleAPI>().shop = shop;
        camera.Get<IOSAPI>().shop = shop;

        UISetLanguage settingDlg = Go("SettingDlg", canvas, typeof(RectTransform), typeof(UISetLanguage)).Off().Get<UISetLanguage>();
        settingDlg.m_bUGUI = true;
        Image("Title", settingDlg.gameObject, "Ui_shezhi");
        Text("Version", settingDlg.gameObject, "");
        // The two language buttons and the Select image are stored on the dialog, together with
        // the menu and the Lgg built at the start of this method.
        settingDlg.m_En = Button("En", settingDlg.gameObject, "Ui_anniu_yingyu", settingDlg.SwitchToEN).At(-200, 0).Get<Button>();
        settingDlg.m_Jp = Button("Jp", settingDlg.gameObject, "Ui_anniu_riyu", settingDlg.SwitchToJP).At(200, 0).Get<Button>();
        settingDlg.m_SelectImg = Image("Select", settingDlg.gameObject, "Ui_xuanzhong").Get<Image>();
        Button("Close", settingDlg.gameObject, "Ui_anniu_guanbi", settingDlg.CloseSetting);
        settingDlg.m_menu = menu;
        settingDlg.m_lgg = lgg;

        // The scroll view carries both UIHelpDlg and ScrollPage, and its Close button calls
        // CloseHelp on that same object.
        GameObject scroll = Go("Scroll View", Go("HelpDlg", canvas, typeof(RectTransform)).Off(), typeof(RectTransform), typeof(UIHelpDlg), typeof(ScrollPage));
        UIHelpDlg help = scroll.Get<UIHelpDlg>();
        help.m_bUGUI = true;
        GameObject content = Go("Content", Go("Viewport", scroll, typeof(RectTransform)), typeof(RectTransform));
        // Pages sit 1136 apart, the width of the screen in the engine: Page1 is at 0, Page2 at
        // 1136 and Page4 at 3408.
        for (int i = 1; i <= 4; i++) Image("Page" + i, content, "Ui_bangzhu_" + i).At(1136 * (i - 1), 0);
        scroll.Get<ScrollPage>().m_clsContent = content.transform;
        Button("Close", scroll, "Ui_anniu_guanbi", help.CloseHelp);

        // The UIMainScene links are set last, once the terms, shop, menu and ad objects that they
        // point at all exist.
        UIMainScene main = mainScene.Get<UIMainScene>();
        main.m_Terms = terms.Get<TermsDlg>();
        main.m_Shop = shopDlg;
        main.m_MainMenu = menu;
        main.m_Ads = ads;
    }

    private static void Flipper()
    {
        // Each flipper's own AudioSource goes into its m_AudioClip field; the two flippers sit at
        // x -2 and x 2, both at y -3.
        GameObject left = Go("LeftFlipper", null, typeof(Rigidbody), typeof(AudioSource), typeof(LeftFlipper)).At(-2, -3);
        left.Get<LeftFlipper>().m_AudioClip = left.Get<AudioSource>();
        GameObject right = Go("RightFlipper", null, typeof(Rigidbody), typeof(AudioSource), typeof(RightFlipper)).At(2, -3);
        right.Get<RightFlipper>().m_AudioClip = right.Get<AudioSource>();
    }

    private static void TestMenu()
    {
        // The test menu's camera carries usegoogle in place of the two platform APIs.
        MainCamera(typeof(usegoogle));
        GameObject menu = Go("TestMenu", Anchor(), typeof(TestMenu));
        foreach (string name in new[] { "StageIDInput", "SpeedInput", "SpeedScaleInput" })
        {
            GameObject input = Go(name, menu, typeof(UIInput));
            // Each UIInput reads and writes its label's text, so the label made here sets the
            // starting value, "1" for the stage id and "1.0" for the two speed fields; Player.Type
            // overwrites it.
            input.Get<UIInput>().label = Label("Label", input, name == "StageIDInput" ? "1" : "1.0").Get<UILabel>();
        }
        NButton("StartButton", menu, "Ui_anniu_kaishi");
        NButton("LockStageButton", menu, "Ui_suo");
        NButton("SetSpeedButton", menu, "Ui_anniu_sudu");
        NButton("RankingListButton", menu, "Ui_anniu_paihang");
    }

    private static void NewBehaviourScript()
    {
        Go("NewBehaviourScript", null, typeof(NewBehaviourScript));
    }
}
