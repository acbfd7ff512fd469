//测试菜单设置的速度
public class Gravity
{
    public static float m_fSpeed = 1.0f;
    public static float m_fTestScaleSpeed = 1.0f;
}
