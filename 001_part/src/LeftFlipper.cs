/*
 * Rotates a flipper's rigidbody about its local Y axis. A press flag, set from the left arrow in
 * Update or by a caller through SetKeyDwon, picks the torque direction that FixedUpdate applies on
 * each physics step. When keyboard use is on, Update overwrites the flag every frame, so a value
 * from SetKeyDwon lasts only until the next Update.
 */
using System;
using UnityEngine;

[Serializable]
public partial class LeftFlipper : MonoBehaviour
{
    public virtual void SetGameMode(bool bGamePresentation)
    {
        m_bGamePresentation = bGamePresentation;
    }

    public virtual void UseKeyBoard(bool bKeyBoard)
    {
        m_bUseKeyBoard = bKeyBoard;
    }

    public virtual void SetKeyDwon(bool bKeyDown)
    {
        button = bKeyDown;
        if (button)
        {
            m_AudioClip.Play();
        }
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // GetKey stays true while the key is held, but GetKeyDown is true only on the frame of the
        // press, so the sound plays once per press.
        if (m_bUseKeyBoard)
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
            	button = true;
            }
            else
            {
                button = false;
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                m_AudioClip.Play();
            }
        }
    }

    /// <summary>
    /// X and Z angular velocity are cleared on every step so the body only spins about Y. It is
    /// pushed to negative Y while pressed and to positive Y otherwise, so it is never left
    /// undriven. At a 0.02 s step, the default 2000 adds 40 to the angular velocity each step.
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (button)
        {
            var angularVelocityX = GetComponent<Rigidbody>().angularVelocity;
            angularVelocityX.x = 0f;
            GetComponent<Rigidbody>().angularVelocity = angularVelocityX;
            var angularVelocityZ = GetComponent<Rigidbody>().angularVelocity;
            angularVelocityZ.z = 0f;
            GetComponent<Rigidbody>().angularVelocity = angularVelocityZ;
            GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(0, -m_AngularVelocity * Time.deltaTime, 0), ForceMode.VelocityChange);
        }
        else
        {
            var angularVelocityX = GetComponent<Rigidbody>().angularVelocity;
            angularVelocityX.x = 0f;
            GetComponent<Rigidbody>().angularVelocity = angularVelocityX;
            var angularVelocityZ = GetComponent<Rigidbody>().angularVelocity;
            angularVelocityZ.z = 0f;
            GetComponent<Rigidbody>().angularVelocity = angularVelocityZ;
            GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(0, m_AngularVelocity * Time.deltaTime, 0), ForceMode.VelocityChange);
        }
    }

    /// <summary>
    /// Keyboard control is on by default, so a caller must call UseKeyBoard(false) before
    /// SetKeyDwon can take effect.
    /// </summary>
    public LeftFlipper()
    {
        m_bUseKeyBoard = true;
        m_AngularVelocity = 2000;
    }
}
