/*
 * Holds the game's audio, language, terms-dialog and game-mode settings as private statics and
 * saves them as ten ordered slots through BaseDataFile. InitData sets the defaults: full volume,
 * both sounds on, "UK_" language, Normal mode and the hard-mode flag true. DataToString and
 * StringToData map the fields to slots 0 to 9 in one fixed order. Static getters and setters let
 * other code read and change settings at any time, and the volume setters keep each on/off flag in
 * step with its volume.
 */
using UnityEngine;

//设置文件(会保存游戏画面的 声音 语言 模式)
public class TxtSetingFile : BaseDataFile
{
    /// <summary>
    /// Stored in slot 8 as its integer value, so Normal is 0 and Hard is 1; reordering the members
    /// would change what saved files mean.
    /// </summary>
    public enum GameMode
    {
        Normal = 0,
        Hard
    }

    private static float g_fCurMusicVolume;
    private static float g_fCurAudioEffectVolume;
    private static bool g_bOpenBlackAudioVolume;
    private static bool g_bOpenSoundEffectVolume;
    private static float g_fOldBlackAudioVolume;
    private static float g_fOldSoundEffectVolume;
    private static string g_strLanguages;
    private static bool g_bShowClauseDlg;
    private static GameMode g_eGameMode;
    private static bool g_bGameHardModelock = true;

    // Use this for initialization
    protected override void InitData()
    {
        m_strDefualtFileName = "Setting.txt";
        SETTING_DATA_MAX_VARIABLE = 10;//这里有几个配置对象，这里就是几

        g_fCurMusicVolume = 1;
        g_fCurAudioEffectVolume = 1;
        g_bOpenBlackAudioVolume = true;
        g_bOpenSoundEffectVolume = true;
        g_fOldBlackAudioVolume = 1;
        g_fOldSoundEffectVolume = 1;
        g_strLanguages = "UK_";
        g_bShowClauseDlg = true;
        g_eGameMode = GameMode.Normal;

        g_bGameHardModelock = true;
    }

    protected override bool DataToString()
    {
        if (m_lstFileData.Count > 0)
        {
            // Slot order here must match StringToData: 0 music volume, 1 effect volume, 2 and 3
            // the on flags, 4 and 5 the old volumes, 6 language, 7 terms dialog, 8 mode, 9
            // hard-mode flag.
            m_lstFileData[0] = g_fCurMusicVolume;
            m_lstFileData[1] = g_fCurAudioEffectVolume;
            m_lstFileData[2] = g_bOpenBlackAudioVolume;
            m_lstFileData[3] = g_bOpenSoundEffectVolume;
            m_lstFileData[4] = g_fOldBlackAudioVolume;
            m_lstFileData[5] = g_fOldSoundEffectVolume;
            m_lstFileData[6] = g_strLanguages;
            m_lstFileData[7] = g_bShowClauseDlg;
            m_lstFileData[8] = (int)g_eGameMode;
            m_lstFileData[9] = g_bGameHardModelock;
            return true;
        }
        return false;
    }

    protected override void StringToData()
    {
        if (m_lstFileData.Count > 0)
        {
            // float.Parse and bool.Parse throw on text they cannot read, so a bad slot stops the
            // load at that field and leaves later fields at their earlier values.
            g_fCurMusicVolume = float.Parse(m_lstFileData[0].ToString());
            g_fCurAudioEffectVolume = float.Parse(m_lstFileData[1].ToString());
            g_bOpenBlackAudioVolume = bool.Parse(m_lstFileData[2].ToString());
            g_bOpenSoundEffectVolume = bool.Parse(m_lstFileData[3].ToString());
            g_fOldBlackAudioVolume = float.Parse(m_lstFileData[4].ToString());
            g_fOldSoundEffectVolume = float.Parse(m_lstFileData[5].ToString());
            g_strLanguages = m_lstFileData[6].ToString();
            g_bShowClauseDlg = bool.Parse(m_lstFileData[7].ToString());
            g_eGameMode = (GameMode)int.Parse(m_lstFileData[8].ToString());
            g_bGameHardModelock = bool.Parse(m_lstFileData[9].ToString());
        }
    }

    //音效开关
    public static void AudioEffectSwitcher(bool bIsON)
    {
        // Turning effects on resets the volume to 1 and turning them off sets it to 0, discarding
        // any earlier level; SetAudioEffectVolume then overwrites this with its own value.
        g_bOpenSoundEffectVolume = bIsON;
        if (g_bOpenSoundEffectVolume)//默认打开
        {
            g_fCurAudioEffectVolume = 1;
        }
        else if(!g_bOpenSoundEffectVolume)
        {
            g_fCurAudioEffectVolume = 0;
        }
    }
    //背景音乐开关
    public static void MusicSwitcher(bool bIsON)
    {
        // Same rule as for effects: on means volume 1, off means volume 0.
        g_bOpenBlackAudioVolume = bIsON;
        if (g_bOpenBlackAudioVolume)//默认打开
        {
            g_fCurMusicVolume = 1;
        }
        else if (!g_bOpenBlackAudioVolume)
        {
            g_fCurMusicVolume = 0;
        }
    }

    public static float GetMusicVolume()
    {
        return g_fCurMusicVolume;
    }

    public static void SetMusicVolume(float fVolume)
    {
        // A volume of 0 or below switches music off and anything above switches it on; the exact
        // value is then stored, so SetMusicVolume(0.4f) leaves the flag true and the volume 0.4.
        if (fVolume <= 0)
        {
            TxtSetingFile.MusicSwitcher(false);
        }
        else
        {
            TxtSetingFile.MusicSwitcher(true);
        }
        g_fCurMusicVolume = fVolume;
    }

    public static float GetAudioEffectVolume()
    {
        return g_fCurAudioEffectVolume;
    }

    public static void SetAudioEffectVolume(float fVolume)
    {
        // Same split as music, so SetAudioEffectVolume(0) sets the flag false and the volume 0.
        if (fVolume <= 0)
        {
            TxtSetingFile.AudioEffectSwitcher(false);
        }
        else
        {
            TxtSetingFile.AudioEffectSwitcher(true);
        }
        g_fCurAudioEffectVolume = fVolume;
    }

    public static bool IsMusicON()
    {
        return g_bOpenBlackAudioVolume;
    }

    public static bool IsAudioEffectON()
    {
        return g_bOpenSoundEffectVolume;
    }

    public static void SetLanguageType(string strLanguage)
    {
        g_strLanguages = strLanguage;
    }

    public static string GetLanguageType()
    {
        return g_strLanguages;
    }


    public static bool IsShowTerms()
    {
        return g_bShowClauseDlg;
    }

    public static void SetShowTerms(bool bShow)
    {
        g_bShowClauseDlg =bShow;
    }


    public static void SetGameMode(GameMode eGameMode)
    {
        g_eGameMode = eGameMode;
    }

    public static GameMode GetGameMode()
    {
        return g_eGameMode;
    }

    public static void LockHardMode(bool bUnlock)
    {
        // Stores the argument unchanged, and IsLockHardMode returns it as is.
        g_bGameHardModelock = bUnlock;
    }

    public static bool IsLockHardMode()
    {
        return g_bGameHardModelock;
    }

}
