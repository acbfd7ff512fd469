/*
 * Sets one volume on every AudioSource under this object, inactive children included, looking them
 * up again on each call.
 */
using UnityEngine;

//管理下属所有AudioSource的音量
public class AudioManager : MonoBehaviour
{
    public void SetVolume(float fVolume)
    {
        AudioSource[] lstAudio = GetComponentsInChildren<AudioSource>(true);
        for (int i = 0; i < lstAudio.Length; i++)
        {
            lstAudio[i].volume = fVolume;
        }
    }
}
