/*
 * Keeps every AudioSource in the two inspector lists at the saved music or effect volume. It
 * listens to the static volume events on Data for as long as it exists, and applies the stored
 * values once at start, because those events fire only when a volume is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    public List<AudioSource> musics;
    public List<AudioSource> effects;

    void Awake()
    {
        Data.musicEvent += OnMusicVolumnChange;
        Data.effectEvent += OnEffectVolumnChange;
    }

    void OnDestroy()
    {
        Data.musicEvent -= OnMusicVolumnChange;
        Data.effectEvent -= OnEffectVolumnChange;
    }

    void Start()
    {
        OnMusicVolumnChange(Data.Self.MusicVolumn);
        OnEffectVolumnChange(Data.Self.EffectVolumn);
    }
    private void OnMusicVolumnChange(float vol)
    {
        for (int i = 0; i < musics.Count; i++)
        {
            musics[i].volume = vol;
        }
    }

    private void OnEffectVolumnChange(float vol)
    {
        for (int i = 0; i < effects.Count; i++)
        {
            effects[i].volume = vol;
        }
    }
}
