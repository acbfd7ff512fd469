/*
 * Declares LeftFlipper's public flags, audio source and angular velocity, with no behaviour.
 */
using UnityEngine;

public partial class LeftFlipper
{
    public bool m_bGamePresentation;
    public bool m_bUseKeyBoard;
    public bool button;
    public AudioSource m_AudioClip;
    public float m_AngularVelocity;
}
