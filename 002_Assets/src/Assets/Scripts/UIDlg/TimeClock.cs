/*
 * Runs a per-stage countdown shown as whole seconds. InitTimer sets the limit and the start value,
 * and Update counts down only in Game mode and holds the value at the limit in Editor mode. It
 * reports failure to the GameMenu found by its scene path once the value reaches zero.
 */
using UnityEngine;

//关卡限时：游戏模式中倒计时，时间到则失败
public class TimeClock : MonoBehaviour
{
    private float m_fMaxTime;
    private float m_fCurTime;
    private UILabel m_clsTimeLabel;
    private GameMenu m_clsGameMenu;

    void Awake()
    {
        m_clsTimeLabel = GetComponentInChildren<UILabel>(true);
        // The GameMenu object must exist at this exact path when Awake runs, or GetComponent is
        // called on null and throws.
        m_clsGameMenu = GameObject.Find("UI Root/Camera/Anchor/GameMenu").GetComponent<GameMenu>();
    }

    public void InitTimer(int nMaxTime, int nCurTime)
    {
        m_fMaxTime = nMaxTime;
        m_fCurTime = nCurTime;
        m_clsTimeLabel.text = ((int)m_fCurTime).ToString();
    }

    void Update()
    {
        GameManager.Game_Type eType = GameManager.GetCurModel();
        if (eType == GameManager.Game_Type.Editor)
        {
            //每次演示重新计时
            m_fCurTime = m_fMaxTime;
        }
        else if (eType == GameManager.Game_Type.Game)
        {
            m_fCurTime -= Time.deltaTime;
        }
        // Clamping keeps the display in 0..max: a time of -0.4 shows 0, and the cast turns 12.8
        // into 12.
        m_clsTimeLabel.text = ((int)Mathf.Clamp(m_fCurTime, 0, m_fMaxTime)).ToString();
        if (eType == GameManager.Game_Type.Game && m_fCurTime <= 0)
        {
            m_clsGameMenu.GameOver(false);
        }
    }
}
