/*
 * Adds an audio listener and two audio sources to the GameManager object: one loops background
 * music and the other plays effects as one-shots. Clips are loaded from the sounds bundle by their
 * SoundName enum name on first use and then cached. When the sound setting in GameDataManager is
 * off, new effects are not played. StopSound and StartSound mute or restore both sources by
 * volume.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SoundManager : MonoBehaviour
{
    private static SoundManager m_Instance;

    public AudioListener m_AudioListener;

    public AudioSource m_ASBGM;

    public AudioSource m_ASEffect;

    private Dictionary<SoundName, AudioClip> m_ACDic = new Dictionary<SoundName, AudioClip>();

    public static SoundManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<SoundManager>();
            }
            return m_Instance;
        }
    }

    public void Init()
    {
        // Each call adds new components, so Init must run only once.
        m_AudioListener = gameObject.AddComponent<AudioListener>();
        m_ASBGM = gameObject.AddComponent<AudioSource>();
        m_ASEffect = gameObject.AddComponent<AudioSource>();

        m_ASBGM.loop = true;
        m_ASEffect.playOnAwake = m_ASBGM.playOnAwake = false;

        PlayBGM(SoundName.bgm_normal);
    }

    public void PlayBGM(SoundName SoundName)
    {   
        AudioClip l_AudioClip;
        if (!m_ACDic.TryGetValue(SoundName, out l_AudioClip))
        {
            l_AudioClip = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, SoundName.ToString());
            m_ACDic.Add(SoundName, l_AudioClip);
        }

        // If music is already playing, the same clip keeps going and a different clip replaces it,
        // even with sound off. If nothing is playing, the clip is stored but played only when
        // sound is on, so the parameterless PlayBGM plays the right track later.
        if (m_ASBGM.isPlaying)
        {
            if (m_ASBGM.clip == l_AudioClip) return;
            m_ASBGM.clip = l_AudioClip;

            m_ASBGM.Play();
        }
        else
        {
            m_ASBGM.clip = l_AudioClip;
            if (!GameDataManager.IsOpenSound) return;
            m_ASBGM.Play();
        }
    }

    public void PlayEffect(SoundName SoundName)
    {
        if (!GameDataManager.IsOpenSound) return;

        AudioClip l_AudioClip;
        if (!m_ACDic.TryGetValue(SoundName, out l_AudioClip))
        {
            l_AudioClip = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, SoundName.ToString());
            m_ACDic.Add(SoundName, l_AudioClip);
        }

        // Effects play through their own source, so PauseBGM or StopBGM leaves them running.
        m_ASEffect.PlayOneShot(l_AudioClip);

    }

    public void PlayEffect(string SoundName)
    {
        if (!GameDataManager.IsOpenSound) return;

        AudioClip l_AudioClip;
        // Enum.Parse throws for a name that is not a SoundName member. The cache key is the parsed
        // value, so both PlayEffect overloads share cached clips.
        SoundName l_soundName = (SoundName)System.Enum.Parse(typeof(SoundName), SoundName);
        if (!m_ACDic.TryGetValue(l_soundName, out l_AudioClip))
        {
            l_AudioClip = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, SoundName.ToString());
            m_ACDic.Add(l_soundName, l_AudioClip);
        }

        m_ASEffect.PlayOneShot(l_AudioClip);
    }

    /// <summary>
    /// Plays whatever clip the music source holds, but only when sound is on.
    /// </summary>
    public void PlayBGM()
    {
        if (!GameDataManager.IsOpenSound) return;

        m_ASBGM.Play();
    }

    public void PauseBGM()
    {
        m_ASBGM.Pause();
    }

    public void StopBGM()
    {
        m_ASBGM.Stop();
    }

    public void StopSound()
    {
        // Muting by volume keeps playback running, so StartSound brings sound back at volume 1 in
        // the middle of a track. Neither method changes the IsOpenSound setting.
        m_ASBGM.volume = m_ASEffect.volume = 0;
    }

    public void StartSound()
    {
        m_ASBGM.volume = m_ASEffect.volume = 1;
    }
}
