using UnityEngine;

/// <summary>
/// Plays and pauses the background music.
/// </summary>
public class SoundManager : SingletonBehaviour<SoundManager>
{
    [SerializeField]
    private AudioSource bgm;

    public void PlayBgm()
    {
        bgm.Play();
    }

    public void Pause()
    {
        bgm.Pause();
    }
}
