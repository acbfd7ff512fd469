/*
 * Clamps the object's local Z rotation to plus or minus m_nLimitAngle degrees each frame.
 */
using UnityEngine;

public class SeesawAngleCtrl : MonoBehaviour {

    public float m_nLimitAngle = 0.0F;

    void Start () {
        
	}
	
	void Update () {
        // Unity reports Z in the range 0 to 360, so values over 180 are treated as negative. With
        // a limit of 20, Z=330 gives -30 and is clamped to -20.
        if (transform.localEulerAngles.z > 180.0f)
        {
            if (transform.localEulerAngles.z - 360.0f < -m_nLimitAngle)
            {
                transform.localEulerAngles = new Vector3(0,0,-m_nLimitAngle);
            }
        }
        else
        {
            if (transform.localEulerAngles.z > m_nLimitAngle)
            {
                transform.localEulerAngles = new Vector3(0, 0, m_nLimitAngle);
            }
        }
	}
}
