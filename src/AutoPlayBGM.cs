/*
 * Plays the named background track once AudioManager raises its audio-loaded event, which Start
 * subscribes to.
 */
using UnityEngine;
using System;

public class AutoPlayBGM : MonoBehaviour
{
    public string bgmName;

    void Start()
    {
        Singleton<AudioManager>.Instance.loadAudioResourcesComplete += PlayBGM;
    }

    void PlayBGM(object sender, EventArgs e)
    {
        Singleton<AudioManager>.Instance.PlayBGM(bgmName);
    }

}
