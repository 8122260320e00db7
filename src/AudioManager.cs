/*
 * Plays background music from a persistent singleton. It picks a random track, waits for the
 * clip's length in a coroutine, then picks again, rerolling while the pick equals the previous
 * track. Volume goes through one exposed mixer parameter, set by the mute and normal helpers, and
 * sound effects are played by index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public bool isMuted;

    public AudioSource[] music;
    public AudioSource[] soundFx;

    private float musicLength;

    public AudioMixerGroup overallMixer;
    /// <summary>
    /// Start overrides this default through NormalVolume, so the mixer begins at -15.
    /// </summary>
    public int volume = -10;
    private int lastRandom = 100;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);   

        }
        else
        {
            if (instance != this)
                Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        NormalVolume();
        PlayMusic();

    }
    public void PlaySFX(int sfxToPlay)
    {
        // The index is used directly; Clicked passes 1 when a piece rises and 2 when it drops.
        soundFx[sfxToPlay].Play();
    }
    public void SetMusicLevel()
    {
        overallMixer.audioMixer.SetFloat("Volume", volume);
    }
    public void MuteVolume()
    {
        volume = -80;
        SetMusicLevel();
    }
    public void NormalVolume()
    {
        volume = -15;
        SetMusicLevel();
    }
    public void PlayMusic()
    {
        int randomMusic = Random.Range(0, music.Length);
        // A single track has no other index to pick, so it may repeat.
        while (randomMusic == lastRandom && music.Length > 1)
        {
            randomMusic = Random.Range(0, music.Length);
        }
        music[randomMusic].Play();
        musicLength = music[randomMusic].clip.length;
        // Each clip schedules the next pick after its full length, forming an endless chain.
        StartCoroutine(MusicTime(musicLength));
        lastRandom = randomMusic;
    }
    IEnumerator MusicTime(float musicTime)
    {
        yield return new WaitForSeconds(musicTime);

        PlayMusic();
    }

}
