/*
 * Plays clips from the sound array while moving an audio mixer between snapshots, timed from the
 * bpm field. playSound fades to the bgSilent snapshot, then coroutines play the clip after a short
 * delay and later fade back to the default snapshot. StopSoundWithTransition fades to the muted
 * snapshot and stops the source once that fade ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Audio;

public class soundController : MonoBehaviour
{
    public AudioMixerSnapshot defaultSetting;
    public AudioMixerSnapshot bgSilent;
    public AudioMixerSnapshot soundMuted;
    public GameObject MusicSources;
    public GameObject sliderMusic;
    public GameObject sliderSounds;
    public AudioClip[] sound;
    public AudioSource soundSource;

    private float m_TransitionIn;
    private float m_TransitionOut;
    private float m_QuarterNote;

    public float bpm = 128;


    void Start()
    {

        // At the default 128 bpm a quarter note is 60/128 ≈ 0.47 s, so the fade back lasts about
        // 7.5 s.
        m_QuarterNote = 60 / bpm;
        m_TransitionIn = m_QuarterNote;
        m_TransitionOut = m_QuarterNote * 16f;

    }

    public void playSound(int soundID = 1, float restoreDelay = 5, float playDelay = .5f)
    {

        bgSilent.TransitionTo(m_TransitionIn);
        // soundID indexes the array directly; the default 1 selects its second clip.
        soundSource.clip = sound[soundID];

        StartCoroutine(restoreBGwithDelay(restoreDelay));
        StartCoroutine(PlaySoundWithDelay(playDelay));


    }

    public void stopSound()
    {

        soundSource.Stop();
    }



    IEnumerator PlaySoundWithDelay(float delay)
    {

        yield return new WaitForSeconds(delay);
        soundSource.Play();

    }

    public void StopSoundWithTransition(float lengthMod = 1)
    {

        soundMuted.TransitionTo(m_TransitionIn * lengthMod);
        StartCoroutine(stopAfterDelay(m_TransitionIn * lengthMod));

    }



    IEnumerator restoreBGwithDelay(float delay)
    {

        yield return new WaitForSeconds(delay);
        defaultSetting.TransitionTo(m_TransitionOut);

    }

    IEnumerator stopAfterDelay(float delay)
    {

        yield return new WaitForSeconds(delay);
        soundSource.Stop();

    }


}
