/*
 * Keeps one shared SoundManager that plays a background clip and indexed sound effects through its
 * AudioSource, with a mute switch.
 */
using UnityEngine;
[System.Serializable]
public class SoundManager : MonoBehaviour
{
    public bool dontDestroy;
    public AudioClip bdSound;
    public AudioClip[] sfx;
    [System.NonSerialized]
    public static SoundManager instance = null;

    public virtual void Awake()
    {
        // The first instance becomes the shared one; any later instance destroys its GameObject.
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
        if (dontDestroy)
            DontDestroyOnLoad(this);
        audio.clip = bdSound;
    }

    public virtual void OnPlayBdSound(bool trigger)
    {
        if (trigger)
            audio.Play();
        else
            audio.Stop();
    }

    public virtual void OnPlaySfx(int index)
    {
        audio.PlayOneShot(sfx[index]);
    }

    public virtual void OnSoundSwitch(int trigger)
    {
        // 0 mutes; any other value unmutes.
        if (trigger == 0)
            audio.mute = true;
        else
            audio.mute = false;
    }

    public virtual void Main()
    {
    }
}
