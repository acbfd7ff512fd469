using UnityEngine;

public class Debuger
{
    public static string m_strVersion = "1.0.0";

    public static void AddLog(string strLog)
    {
        Debug.Log(strLog);
    }
}
