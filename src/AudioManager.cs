/*
 * Loads every AudioClip under Resources/Audio into a table by name once, on Awake. It plays the
 * clips on three AudioSources that it adds to its own object: looping music, voice, and effects.
 * Every play looks its clip up in that table, so nothing can play before loading ends, which
 * loadAudioResourcesComplete announces.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音频管理：从 Resources/Audio 按名字加载声音，加载完后发出 loadAudioResourcesComplete。
/// The event comes a frame after the manager wakes, so the scene's Starts can subscribe first.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    public event EventHandler loadAudioResourcesComplete;

    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
    private AudioSource bgm;
    private AudioSource voice;
    private AudioSource effect;

    void Awake()
    {
        bgm = gameObject.AddComponent<AudioSource>();
        voice = gameObject.AddComponent<AudioSource>();
        effect = gameObject.AddComponent<AudioSource>();
        StartCoroutine(LoadAudioResources());
    }

    IEnumerator LoadAudioResources()
    {
        foreach (AudioClip clip in Resources.LoadAll<AudioClip>("Audio"))
        {
            // Clips with the same name overwrite each other, so the last one loaded wins.
            clips[clip.name] = clip;
        }
        yield return null;
        if (loadAudioResourcesComplete != null)
        {
            loadAudioResourcesComplete(this, EventArgs.Empty);
        }
    }

    public void PlayEffect(string name, bool loop)
    {
        Play(effect, name, loop);
    }

    public AudioSource PlayVoice(string name)
    {
        return Play(voice, name, false);
    }

    public void PlayBGM(string name)
    {
        Play(bgm, name, true);
    }

    AudioSource Play(AudioSource source, string name, bool loop)
    {
        // An unknown name throws KeyNotFoundException. A new play on a source replaces its clip,
        // so a second effect cuts off the first.
        source.clip = clips[name];
        source.loop = loop;
        source.Play();
        return source;
    }
}
