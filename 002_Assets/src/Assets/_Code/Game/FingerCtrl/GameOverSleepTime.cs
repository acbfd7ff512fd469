/*
 * Holds one float, m_fSleepTime, which is editable in the Unity inspector.
 */
using UnityEngine;

public class GameOverSleepTime : MonoBehaviour
{
    public float m_fSleepTime;


}
