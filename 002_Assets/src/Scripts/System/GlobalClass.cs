/*
 * Keeps the game's global state in statics: the save-file components, the chosen stage number, and
 * flags for ads, plugins and pending achievements. The first instance survives scene loads and
 * reads every save file once in Awake. It writes them all back if they were just created, and any
 * later copy destroys itself. SaveAllFiles writes all five files, so that Awake must have filled
 * every file field first; UpdateTotalScore changes the coin count and then saves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//全局数据：存储文件、当前关卡、场景切换
public class GlobalClass : MonoBehaviour
{
    public enum ScenceName
    {
        MainMenu,
        Game,
    }

    public static bool g_bShowGAds = false;
    public static bool g_bUnlockAchiv = false;
    public static bool g_bUsePlugs = true;

    public static TxtSetingFile m_clsTxtSetingFile;
    public static TxtUserFile m_clsTxtUserFile;
    public static TxtUserHardModeFile m_clsTxtUserHardModeFile;
    public static TxtPlayerItemPackage m_clsTxtPlayerItemPackage;
    public static AchievementDataFile m_clsAchievementDataFile;
    public static ScenceRecorder m_clsScenceRecorder;

    /// <summary>
    /// Stage number shared across scenes; it stays 1 until SetScenceID changes it.
    /// </summary>
    private static int s_nScenceID = 1;

    //游戏启动时读取一次所有存储文件
    void Awake()
    {
        // A non-null settings file means an earlier instance has already loaded everything, so
        // this copy removes itself before reading anything twice.
        if (m_clsTxtSetingFile != null)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        m_clsTxtSetingFile = ReadFile<TxtSetingFile>("TxtSetingFile");
        m_clsTxtUserFile = ReadFile<TxtUserFile>("TxtUserFile");
        m_clsTxtUserHardModeFile = ReadFile<TxtUserHardModeFile>("TxtUserHardModeFile");
        m_clsTxtPlayerItemPackage = ReadFile<TxtPlayerItemPackage>("TxtPlayerItemPackage");
        m_clsAchievementDataFile = ReadFile<AchievementDataFile>("AchievementDataFile");

        //首次启动时新建的文件写入默认数据
        if (BaseDataFile.s_bIsCreate)
        {
            SaveAllFiles();
        }
    }

    //从商店页返回游戏后，把已完成的成就发送到游戏服务
    void Update()
    {
        if (g_bUnlockAchiv)
        {
            // The flag is cleared before sending, so one raised flag sends only once.
            g_bUnlockAchiv = false;
            GlobalStatistics.SendAchievementInfo();
        }
    }

    private T ReadFile<T>(string strClassName) where T : BaseDataFile
    {
        // Each file is a component on this persistent object, so it lives as long as the object;
        // Init receives the file's name before ReadFile runs.
        T clsFile = gameObject.AddComponent<T>();
        clsFile.Init(strClassName, true);
        clsFile.ReadFile();
        return clsFile;
    }

    public static void SaveAllFiles()
    {
        // Throws if called before Awake has filled these fields.
        m_clsTxtSetingFile.WriteFile();
        m_clsTxtUserFile.WriteFile();
        m_clsTxtUserHardModeFile.WriteFile();
        m_clsTxtPlayerItemPackage.WriteFile();
        m_clsAchievementDataFile.WriteFile();
    }

    public static void NextScence(ScenceName eScence)
    {
        // The scene is loaded by the enum's name, e.g. ScenceName.Game loads "Game", so scene
        // names must match the enum.
        SceneManager.LoadScene(eScence.ToString());
    }

    public static void SetScenceID(int nID)
    {
        s_nScenceID = nID;
    }

    public static int GetScenceID()
    {
        return s_nScenceID;
    }

    //金币增减并保存
    public static void UpdateTotalScore(int nCoins)
    {
        // A negative amount spends coins; the new total is written at once, together with every
        // other file.
        PlayerData.g_tagPlayerData.m_nMyCoins += nCoins;
        SaveAllFiles();
    }
}
