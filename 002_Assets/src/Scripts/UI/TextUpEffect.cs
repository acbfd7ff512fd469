/*
 * Floating text that drifts upward at 0.1 units per second while fading out, then destroys its own
 * object after three seconds.
 */
using UnityEngine;

public class TextUpEffect : MonoBehaviour
{
    float m_fTestTime;

    float m_fSpeed = 0.1f;

    float m_fMaxTime = 3.0f;

    UILabel m_clsLable;
    Color m_Color;

    void Start()
    {
        m_Color = new Color(1.0f,1.0f,1.0f,1.0f);
        m_fTestTime = 0.0f;
        m_clsLable = this.gameObject.GetComponent<UILabel>();
        m_Color = m_clsLable.color;
    }

    void Update()
    {
        m_fTestTime += Time.deltaTime;
        // Alpha falls by deltaTime/3 each frame, so a label starting fully opaque reaches zero at
        // about three seconds.
        m_Color.a -= Time.deltaTime/m_fMaxTime;
        m_clsLable.color = m_Color;
        this.transform.Translate(Vector3.up * Time.deltaTime * m_fSpeed);
        if(m_fTestTime >= m_fMaxTime)
        {
            Destroy(this.gameObject);
        }
    }

    public void SetText(string strMessage)
    {
        // SetText may run before Start, so the label is fetched here if it is still missing.
        if(m_clsLable == null)
        {
            m_clsLable = this.gameObject.GetComponent<UILabel>();
        }
        m_clsLable.text = strMessage;
        m_clsLable.MakePixelPerfect();
    }
}
