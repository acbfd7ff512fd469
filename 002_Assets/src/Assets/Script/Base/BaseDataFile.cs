using System;
using System.Collections;
using System.IO;
using UnityEngine;

public partial class BaseDataFile : MonoBehaviour
{
    /// <summary>
    /// Shared by every subclass. Only CreateFile sets it, when it makes a new text file, and
    /// nothing here clears it.
    /// </summary>
    public static bool s_bIsCreate = false;

    protected bool m_bIsModify;
    protected bool m_bIsReset;
    protected bool m_bIsReadEnd;
    protected FileStream m_IOFileStream;
    protected SettingData m_tagSettingData;
    protected SettingData m_tagOldSettingData;
    protected ArrayList m_lstFileData = new ArrayList();
    /// <summary>
    /// Sets how many entries CreateDefaultData adds and how many strings ReadBinaryFile tries to
    /// read. InitData may change it before the path is built.
    /// </summary>
    protected int SETTING_DATA_MAX_VARIABLE = 3;
    protected string m_strClassName = "BaseDataFile";
    protected string m_strDefualtFileName = "BaseDataFile.txt";
    protected FileInfo fileInfo;

    private bool m_bIsTxtFile = true;

    /// <summary>
    /// InitData runs before fileInfo is built, so a subclass can adjust its settings first. The
    /// file name used is m_strDefualtFileName as it stands when Init is called. iOS and Android use
    /// persistentDataPath; other platforms use StreamingAssets under dataPath.
    /// </summary>
    public void Init(string strClassName, bool bIsTxtFile)
    {
        m_bIsTxtFile = bIsTxtFile;

        m_strClassName = strClassName;

        InitData();

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            fileInfo = new FileInfo(Application.persistentDataPath + "/" + m_strDefualtFileName);

            Debug.Log("RuntimePlatform.IPhonePlayer");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            fileInfo = new FileInfo(Application.persistentDataPath  + "/" + m_strDefualtFileName);

            Debug.Log("RuntimePlatform.Android");
        }
        else
        {
            fileInfo = new FileInfo(Application.dataPath + "/StreamingAssets/" + m_strDefualtFileName);
        }


    }

    virtual public void WriteFile()
    {
        if (m_bIsTxtFile)
        {
            WriteFile(Application.dataPath, m_strDefualtFileName);
        }
        else
        {
            WriteBinaryFile();
        }

    }
    //为某些文件类须实现自己的InitData
    virtual protected void InitData()
    {
 
    }

    /// <summary>
    /// Appends without clearing, so calling this twice doubles the entries. The defaults exist only
    /// in memory until the next write.
    /// </summary>
    virtual protected bool CreateDefaultData()
    {
        for (int i = 0; i < SETTING_DATA_MAX_VARIABLE; i++)
        {
            m_lstFileData.Add(0);
        }

        
        return true;
    }

    //各类数据转换为string,可以添加搜索用的数据类型标识在头部
    virtual protected bool DataToString()
    {
        if (m_lstFileData.Count > 0)
        {
            return true;
        }
        return false;
    }

    //转换string数据到各类数据
    virtual protected void StringToData()
    {
        if (m_lstFileData.Count > 0)
        {
            m_tagOldSettingData = m_tagSettingData;
        }
    }

    //创建设置文件，创建了就返回true
    virtual public bool CreateFile()
    {
        StreamWriter sw = null;

        if (!fileInfo.Exists)
        {
            try
            {
                sw = fileInfo.CreateText();
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                return false;
            }

            s_bIsCreate = true;
            
            sw.Close();
            sw.Dispose();

            CreateDefaultData();
            Debug.Log("m_lstFileData.Count:" + m_lstFileData.Count);
            m_bIsReadEnd = true;

            return true;
        }

        return false;
    }

    //读取设置文件，n个区域
    public void ReadFile()
    {
        if (m_bIsTxtFile)
        {
            if (!CreateFile())
            {
                ReadFile(Application.dataPath, m_strDefualtFileName);
            }
        }
        else
        {
            ReadBinaryFile();
        }

    }

    /// <summary>
    /// If the file cannot be opened, the list is returned unchanged and m_bIsReadEnd keeps its old
    /// value, which blocks WriteFile. The list is cleared only after the open succeeds. Each line
    /// becomes one string entry.
    /// </summary>
    virtual protected ArrayList ReadFile(string Path, string name)
    {
        StreamReader sr = null;

        try
        {
            sr = fileInfo.OpenText();
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);

            return m_lstFileData;
        }


        string strLine;
        m_lstFileData.Clear();
        while ((strLine = sr.ReadLine()) != null)
        {
            m_lstFileData.Add(strLine);
        }


        sr.Close();
        sr.Dispose();

        // This must run after the list is filled, because subclasses parse the entries into their
        // own data.
        StringToData();

        m_bIsReadEnd = true;

        return m_lstFileData;
    }

    private void WriteFile(string Path, string name)
    {
        // This refuses to write until a read or create has finished, so unloaded data never
        // replaces the file.
        if (!m_bIsReadEnd)
        {
            Debug.Log(base.name + "WriteFile fails!" + m_bIsReadEnd);
            return;
        }

        if (!DataToString())
        {
            Debug.Log(base.name + ":DataToString() fails!");
            return;
        }

        StreamWriter sw = null;

        try
        {
            // The old file is deleted before the new text is written. Each entry is written as its
            // ToString form, one per line, matching how ReadFile splits lines.
            fileInfo.Delete();

            sw = fileInfo.CreateText();
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return;
        }

        for (int i = 0; i < m_lstFileData.Count; i++)
        {
            sw.WriteLine(m_lstFileData[i]);
        }

        sw.Close();
        sw.Dispose();
    }

    public void Reset()
    {
        m_bIsReset = true;
    }

    /////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////

    //创建设置文件，创建了就返回true
    virtual protected bool CreateBinaryFile()
    {
        if (!fileInfo.Exists)
        {
            try
            {
                m_IOFileStream = new FileStream(fileInfo.FullName, FileMode.Create, FileAccess.ReadWrite);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                return false;
            }

            m_IOFileStream.Close();
            m_IOFileStream.Dispose();

            CreateDefaultData();
            Debug.Log("m_lstFileData.Count:" + m_lstFileData.Count);

            m_bIsReadEnd = true;

            return true;
        }

        return false;
    }

    private ArrayList ReadBinaryFile()
    {
        if (!CreateBinaryFile())
        {
            return ReadBinaryFile(fileInfo.FullName);
        }

        return m_lstFileData;
    }

    /// <summary>
    /// Reads at most SETTING_DATA_MAX_VARIABLE length-prefixed strings. A shorter file ends the
    /// loop through EndOfStreamException and keeps what was read. With a count of 0, nothing is
    /// read.
    /// </summary>
    virtual protected ArrayList ReadBinaryFile(string FileName)
    {
        BinaryReader br = null;

        try
        {
            m_IOFileStream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read);
            br = new BinaryReader(m_IOFileStream);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);

            return m_lstFileData;
        }


        m_lstFileData.Clear();

        string strData;

        try
        {
            for (int i = 0; i < SETTING_DATA_MAX_VARIABLE; i++)
            {
                strData = br.ReadString();
                m_lstFileData.Add(strData);
            }
        }
        catch (EndOfStreamException e)
        {
            Debug.Log(e.Message);
        }

        br.Close();
        m_IOFileStream.Close();
        m_IOFileStream.Dispose();

        StringToData();

        m_bIsReadEnd = true;

        return m_lstFileData;
    }


    /// <summary>
    /// FileMode.Create truncates an existing file. Every entry must be a string, or the cast
    /// throws.
    /// </summary>
    virtual protected bool WriteBinaryFile()
    {
        if (!m_bIsReadEnd)
        {
            Debug.Log("WriteFile fails!" + m_bIsReadEnd);
            return false;
        }

        if (!DataToString())
        {
            Debug.Log(m_strClassName + ":DataToString() fails!");
            return false;
        }

        try
        {
            m_IOFileStream = new FileStream(fileInfo.FullName, FileMode.Create, FileAccess.ReadWrite);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return false;
        }

        BinaryWriter bw = new BinaryWriter(m_IOFileStream);

        for (int i = 0; i < m_lstFileData.Count; i++)
        {
            bw.Write((string)m_lstFileData[i]);
        }

        bw.Close();
        m_IOFileStream.Close();
        m_IOFileStream.Dispose();

        return true;
    }





}
