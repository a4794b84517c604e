/*
 * Plays the fanfare and success sources and starts or stops the stretch-back source. Each source
 * is assigned from outside and must be set before these are called.
 */
using UnityEngine;

public class HandSounds : MonoBehaviour
{
    public int age1baby2kid3adult4oldie;
    public AudioSource fanfare;
    public AudioSource success;
    public AudioSource stretchback;

    public void PlayFanfareSound()
    {
        fanfare.Play();
    }

    public void PlaySuccessSound()
    {
        success.Play();
    }

    public void StretchBackMusicOn()
    {
        stretchback.Play();
    }

    public void StretchBackMusicOff()
    {
        stretchback.Stop();
    }
}
