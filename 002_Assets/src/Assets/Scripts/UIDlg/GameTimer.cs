/*
 * Formats a count of seconds as minutes and seconds and writes it into the first UILabel found
 * below this object.
 */
using UnityEngine;

//显示游戏时间(分:秒)
public class GameTimer : MonoBehaviour
{
    private UILabel m_clsTimeLabel;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        m_clsTimeLabel = GetComponentInChildren<UILabel>(true);
    }

    public void SetTime(int nTime)
    {
        m_clsTimeLabel.text = GetTime(nTime);
    }

    public string GetTime(int nTime)
    {
        // 125 gives "02:05"; minutes are not capped, so 6000 gives "100:00".
        return (nTime / 60).ToString("00") + ":" + (nTime % 60).ToString("00");
    }
}
