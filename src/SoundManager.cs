using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Loads and keeps the sound clips, plays them at a position, and fades the music out.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager me;
    public static SoundManager Me
    {
        get
        {
            if (me == null)
            {
                me = new GameObject("SoundManager").AddComponent<SoundManager>();
                DontDestroyOnLoad(me.gameObject);
            }
            return me;
        }
    }

    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    public AudioClip Load(string path)
    {
        AudioClip clip;
        if (!clips.TryGetValue(path, out clip))
        {
            clip = Resources.Load<AudioClip>(path);
            clips[path] = clip;
        }
        return clip;
    }

    public void Play(string path, Vector3 position)
    {
        AudioSource.PlayClipAtPoint(Load(path), position);
    }

    /// <summary>
    /// The music is stopped once silent and given back its volume, so the next PlayerBgm is heard.
    /// </summary>
    public void StopBgmFade(float time)
    {
        AudioSource ad = StartUp.Me.ad;
        float volume = ad.volume;
        ad.DOFade(0, time).OnComplete(() =>
        {
            ad.Stop();
            ad.volume = volume;
        });
    }
}
