/*
 * Spins its object around the Z axis every frame at m_fRotSpeed degrees per second; at 60 a full
 * turn takes six seconds, clockwise when the angle is negative.
 */
using UnityEngine;

public class GearsMachine : MonoBehaviour {
    public bool m_bIsClockwis = true;
    public float m_fRotSpeed = 60;
	void Start () {
	
	}
	
	void Update () {
        if (m_bIsClockwis)
        {
            transform.Rotate(Vector3.forward, -m_fRotSpeed * Time.deltaTime);
        }
        else
        {
            transform.Rotate(Vector3.forward, +m_fRotSpeed * Time.deltaTime);
        }
	}
}
