using UnityEngine;

public partial class RightFlipper
{
    /// <summary>
    /// Public state of the flipper, readable and writable by any script.
    /// </summary>
    public bool m_bUseKeyBoard;
    public bool button;
    public AudioSource m_AudioClip;
    public float m_AngularVelocity;
}
