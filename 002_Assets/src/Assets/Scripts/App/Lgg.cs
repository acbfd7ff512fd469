/*
 * Manages the game's multi-language text and localized UI sprites. Init runs once per process. It
 * maps a language code from TxtSetingFile to a TextAsset and a sprite-name prefix, then loads the
 * string table LggA line by line. Static helpers rebuild sprite names from that prefix, after
 * stripping an existing "JP_" prefix, and look them up in a cache that Awake fills with every
 * loaded Sprite. Menus register through AddLggDialog. They are told to refresh only when
 * SetLanguage actually changes the language.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Lgg : MonoBehaviour              //多语言定义
{
    #region
    // 所有多语言控制臆目
    public static string[] LggA = new string[16];
    #endregion
    public TextAsset languageType;
    public TextAsset uk;
    public TextAsset jp;
    public TextAsset ch;
    /// <summary>
    /// Both start as UK, so selecting UK first raises no refresh, while a first JP or CN selection
    /// does.
    /// </summary>
    public static LanguageType s_LanguageType = LanguageType.UK;
    public static LanguageType s_OldLanguageType = LanguageType.UK;
    private	TextAsset languageData;
    /// <summary>
    /// Prefix added to sprite names. It is "JP_" for Japanese and empty for UK. For CN it is null,
    /// which concatenates as nothing.
    /// </summary>
    public static string ui_suffix;
    /// <summary>
    /// Static, so only the first Lgg to reach Start loads the table, even across scene reloads.
    /// </summary>
    private static bool g_Init = false;
    private static List<BaseMenu> m_lstLggBaseMenuClass = new List<BaseMenu>();
    /// <summary>
    /// Built-in Chinese fallback table, indexed by LggID. It is used only when Read reports
    /// failure.
    /// </summary>
    private void InitData()
    {
        LggA[(int)LggID.gm_overp_distance_tilte_Lable] = "距离";
        LggA[(int)LggID.gm_overp_distance_distance_Lable] = "米";

        LggA[(int)LggID.gm_overp_nick_tilte_Lable] = "称号";
        LggA[(int)LggID.gm_overp_nick_nickName_Lable_1] = "幼年的蛋蛋";
        LggA[(int)LggID.gm_overp_nick_nickName_Lable_2] = "青年的蛋蛋";
        LggA[(int)LggID.gm_overp_nick_nickName_Lable_3] = "成熟的蛋蛋";
        LggA[(int)LggID.gm_overp_nick_nickName_Lable_4] = "优秀的蛋蛋";
        LggA[(int)LggID.gm_overp_nick_nickName_Lable_5] = "杰出的蛋蛋";
        LggA[(int)LggID.gm_overp_nick_nickName_Lable_6] = "出色的蛋蛋";
        LggA[(int)LggID.gm_overp_nick_nickName_Lable_7] = "神一样的蛋蛋";
        LggA[(int)LggID.gm_overp_nick_nickName_Lable_8] = "超神的蛋蛋";

        LggA[(int)LggID.gm_overp_restart_name_Lable] = "重试";
        LggA[(int)LggID.gm_overp_return_name_Lable] = "返回";

        LggA[(int)LggID.gm_settingp_continue_name_Lable] = "继续游戏";
        LggA[(int)LggID.gm_settingp_restart_name_Lable] = "重新开始";
        LggA[(int)LggID.gm_settingp_returnMainMenu_name_Lable] = "返回首页";

    }
    
    void Awake()
    {
        // Listeners are dropped on every Awake, so menus must register again after this object is
        // recreated.
        m_lstLggBaseMenuClass.Clear();
        // Caches all currently loaded Sprite objects, with their names in a parallel array, for
        // getGUISprite.
        m_UI_Sprites = Resources.FindObjectsOfTypeAll<Sprite>();
        m_UI_SpriteNames = new string[m_UI_Sprites.Length];
        for (int i = 0; i < m_UI_SpriteNames.Length; i++)
        {
            m_UI_SpriteNames[i] = m_UI_Sprites[i].name;
        }
    }
    void Start()
    {
        Init();
    }

    public void Init()
    {
        if (g_Init)
            return;
        g_Init = true;
        this.SetLanguage(TxtSetingFile.GetLanguageType());
        if (!this.Read())
        {
            InitData();
            this.Write();
        }

    }

    /// <summary>
    /// An unrecognised code is stored as the suffix as-is and leaves the language type and data
    /// unchanged.
    /// </summary>
    public void SetLanguage(string strLgType)
    {
        ui_suffix = strLgType;
        if (ui_suffix == "CN_")
        {
            s_LanguageType = LanguageType.CN;
            languageData = ch;
            ui_suffix = null;
        }
        else if (ui_suffix == "UK_")
        {
            ui_suffix = string.Empty;
            s_LanguageType = LanguageType.UK;
            languageData = uk;
        }
        else if (ui_suffix == "JP_")
        {
            s_LanguageType = LanguageType.JP;
            languageData = jp;
        }
        // UpdateLanguageUI runs before s_OldLanguageType is updated, so menus still see the old
        // value there.
        if (s_LanguageType == s_OldLanguageType)
            return;
        UpdateLanguageUI();
        s_OldLanguageType = s_LanguageType;
    }

    void Update()
    {
    }

    public static void setSprite(UISprite s)
    {
        s.spriteName = ui_suffix + CaculateName(s.spriteName);
        s.MakePixelPerfect();
    }
    /// <summary>
    /// Only a "JP_" prefix is removed. For example "JP_btn_start" becomes "btn_start", which a UK
    /// switch then leaves unprefixed.
    /// </summary>
    private static string CaculateName(string strCurName)
    {
        string str = strCurName.Substring(0, 3);
        if (str == "JP_")
        {
            str = strCurName.Substring(3, strCurName.Length - 3);
        }
        else
        {
            str = strCurName;
        }
        return str;
    }
    public static void setImageButton(UIImageButton btn)
    {
        btn.hoverSprite = ui_suffix + CaculateName(btn.hoverSprite);
        btn.normalSprite = ui_suffix + CaculateName(btn.normalSprite);
        btn.pressedSprite = ui_suffix + CaculateName(btn.pressedSprite);
        btn.target.spriteName = btn.normalSprite;
        btn.target.MakePixelPerfect();
    }
    /// <summary>
    /// Searches by name. If several cached sprites share a name, the first is returned; if none
    /// match, the result is null.
    /// </summary>
    public static Sprite getGUISprite(string name)
    {
        if (System.Array.IndexOf(m_UI_SpriteNames, name) == -1)
            return null;
        return m_UI_Sprites[System.Array.IndexOf(m_UI_SpriteNames, name)];
    }
    /// <summary>
    /// If the localized main sprite is not cached, the button is left entirely unchanged. A state
    /// sprite with no localized match is set to null.
    /// </summary>
    public static void setImageButton(Button btn)
    {
        Image Img = btn.image;
        Sprite img = getGUISprite(ui_suffix + CaculateName(Img.sprite.name));
        if (img)
        {
            Img.sprite = img;
            
        }
        else
        {
            return;
        }
        Img.SetNativeSize();
        SpriteState sprteState = btn.spriteState;
        // SpriteState is a struct, so the edited copy takes effect only when it is assigned back
        // to btn.spriteState.
        if (sprteState.pressedSprite)
        {
            Sprite spritepressedSprite = getGUISprite(ui_suffix + CaculateName(sprteState.pressedSprite.name));
            sprteState.pressedSprite = spritepressedSprite;
        }
        if (sprteState.highlightedSprite)
        {
            Sprite spritehighlightedSprite = getGUISprite(ui_suffix + CaculateName(sprteState.highlightedSprite.name));
            sprteState.highlightedSprite = spritehighlightedSprite;
        }
        if (sprteState.disabledSprite)
        {
            Sprite spritedisabledSprite = getGUISprite(ui_suffix + CaculateName(sprteState.disabledSprite.name));
            sprteState.disabledSprite = spritedisabledSprite;
        }
        btn.spriteState = sprteState;
    }
    public static void setSprite(Image img)
    {
        Sprite Img = getGUISprite(ui_suffix + CaculateName(img.sprite.name));
        if (Img)
        {
            img.sprite = Img;
        }
        else
        {
            return;
        }
        img.SetNativeSize();
    }
    void Write()
    {
        Debug.LogError("不能写文件,当前只读模式，用的textAsset");
    }
    //读多语言文本
    bool Read()
    {
        // Line i of the text becomes LggA[i], so the file order must match LggID.
        string[] strTmp = languageData.text.Split('\n');
        for (int i = 0; i < LggA.Length; i++)
        {
            LggA[i] = strTmp[i];
        }
        return true;
    }

    /// <summary>
    /// Registered menus get OnInitLanguageUIData whenever SetLanguage changes the language.
    /// </summary>
    public static void AddLggDialog(BaseMenu clsBaseMenu)
    {
        m_lstLggBaseMenuClass.Add(clsBaseMenu);
    }
    private static void UpdateLanguageUI()
    {
        foreach (var clsBaseMenu in m_lstLggBaseMenuClass)
        {
            clsBaseMenu.OnInitLanguageUIData();
        }
    }
    private static Sprite[] m_UI_Sprites;
    private static string[] m_UI_SpriteNames;

    /// <summary>
    /// The 16 entries before LanguageControlArrayLength match LggA's size of 16.
    /// </summary>
    public enum LggID
    {
        gm_overp_distance_tilte_Lable,
        gm_overp_distance_distance_Lable,

        gm_overp_nick_tilte_Lable,
        gm_overp_nick_nickName_Lable_1,
        gm_overp_nick_nickName_Lable_2,
        gm_overp_nick_nickName_Lable_3,
        gm_overp_nick_nickName_Lable_4,
        gm_overp_nick_nickName_Lable_5,
        gm_overp_nick_nickName_Lable_6,
        gm_overp_nick_nickName_Lable_7,
        gm_overp_nick_nickName_Lable_8,

        gm_overp_restart_name_Lable,
        gm_overp_return_name_Lable,
        
        gm_settingp_continue_name_Lable,
        gm_settingp_restart_name_Lable,
        gm_settingp_returnMainMenu_name_Lable,

        LanguageControlArrayLength,
    }
    public enum LanguageType
    {
        UK,// 0默认：英语
        JP,// 1日语
        CN,// 2中文

        Max,                 // 3.总数
    };
}
