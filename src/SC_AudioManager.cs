/*
 * Keeps a single audio manager alive across scenes: the first instance builds its audio sources,
 * loads clips and survives scene loads, while any later copy destroys itself in Start. Clips are
 * looked up by name in a static dictionary that is rebuilt after each scene load, so effect and
 * music requests only work for names the current scene loaded. Sound effects go to the first idle
 * pooled source, and background music runs as a named coroutine that replays while shouldRepeat is
 * set. Sound and effect preferences are saved in PlayerPrefs as "True"/"False" strings and read
 * back into static flags during Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SC_AudioManager : MonoBehaviour {

    /// <summary>
    /// Per instance, so only the surviving manager rebuilds the bank when a scene loads.
    /// </summary>
    private bool shouldCallOnLevelWasLoaded = false;
    /// <summary>
    /// Static, so copies arriving with later scenes see it already true and take the destroy
    /// branch.
    /// </summary>
    private static bool isInstantiate;

    /// <summary>
    /// Indexing with a name not loaded for the current scene throws KeyNotFoundException.
    /// </summary>
    private static Dictionary<string, AudioClip> soundBank;
    public static List<AudioSource> audioSources;
    public static AudioSource backgroundAudioSource;
    /// <summary>
    /// At most this many effects overlap; a request while every pooled source is busy is dropped.
    /// </summary>
    public int audioSourceAmount = 1;

    public bool shouldRepeat;
    public static bool sfx = true;
    public static bool sound = true;
    /// <summary>
    /// Checked only by PlaySoundEffect, so muting leaves background music playing.
    /// </summary>
    private bool Muted = false;

    private void OnEnable()
    {
    }
    private void OnDisable()
    {
    }
	// Use this for initialization
	void Start () {

        if (!isInstantiate)
        {
            Init();

            isInstantiate = true;
            shouldCallOnLevelWasLoaded = true;

            // Keeps the whole GameObject, with its added AudioSources, across scene loads.
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
	
    public void OnLevelWasLoaded()
    {
        if (shouldCallOnLevelWasLoaded)
        {
            InstantiateBankSound();
        }
    }

    public void Init()
    {
        // Added apart from the pool, so music never occupies a source that effects are searched
        // on.
        backgroundAudioSource = gameObject.AddComponent<AudioSource>();
        audioSources = new List<AudioSource>();
        for (int i = 0; i < audioSourceAmount; i++)
        {
            audioSources.Add(gameObject.AddComponent<AudioSource>());
        }

        InstantiateBankSound();

        GetSfx();
        GetSound();
    }

    /// <summary>
    /// The bank is rebuilt for every scene, and only Scene_Menu fills it. Callers may only request
    /// names loaded for the current scene.
    /// </summary>
    public void InstantiateBankSound()
    {
        // A fresh dictionary drops the previous scene's clips; any scene other than Scene_Menu is
        // left with an empty bank.
        soundBank = new Dictionary<string, AudioClip>();

        switch (Application.loadedLevelName)
        {
            case "Scene_Menu":
                InstantiateMenuBankSound();
                break;
        }

    }

    public void InstantiateMenuBankSound()
    {
        // A missing resource is stored as null, so playing that name assigns no clip instead of
        // throwing.
        soundBank.Add("SE_Click", Resources.Load("Sounds/SE_Click") as AudioClip);
        soundBank.Add("SE_Win", Resources.Load("Sounds/SE_Win") as AudioClip);
        soundBank.Add("SE_Move", Resources.Load("Sounds/SE_Move") as AudioClip);
        soundBank.Add("SE_Eat", Resources.Load("Sounds/SE_Eat") as AudioClip);
    }

    public void PlaySoundEffect(string _SoundtoPlay)
    {
        if (!Muted)
        {
            // With three sources where the first is busy, the second gets the clip and the break
            // skips the third.
            foreach (AudioSource _source in audioSources)
            {
                if (!_source.isPlaying)
                {
                    _source.clip = soundBank[_SoundtoPlay];
                    _source.Play();

                    break;
                }
            }

        }
    }

    public void MuteSound(bool _IsActive)
    {
        Muted = _IsActive;
    }

    public void PlayBackgroundSound(string _SoundtoPlay)
    {
        // String-based StopCoroutine only stops coroutines started by name, which is why both
        // calls use the name.
        StopCoroutine("PlayPlayBackgroundSoundEnumerator");
        StartCoroutine("PlayPlayBackgroundSoundEnumerator", _SoundtoPlay);
    }
    /// <summary>
    /// Waits one clip length, then restarts itself while shouldRepeat is set. Clearing the flag
    /// stops playback after the current clip. It runs by name, so a new track stops the old one.
    /// </summary>
    public IEnumerator PlayPlayBackgroundSoundEnumerator(string _SoundtoPlay)
    {
        backgroundAudioSource.clip = soundBank[_SoundtoPlay];
        backgroundAudioSource.Play();

        // The wait lasts one full clip, so a replay starts right after the clip ends.
        yield return new WaitForSeconds(backgroundAudioSource.clip.length);

        if (shouldRepeat)
        {
            StartCoroutine("PlayPlayBackgroundSoundEnumerator", _SoundtoPlay);
        }
    }

    public void SetSound(bool _IsActive){
        sound = _IsActive;
        // bool.ToString gives "True" or "False", which GetSound and GetSfx compare against.
        PlayerPrefs.SetString("Sound", _IsActive.ToString());
    }

    public void GetSound(){
        // An unset key returns an empty string, so sound defaults to on.
        if(PlayerPrefs.GetString("Sound") == "False"){
            sound = false;
        } else{
            sound = true;
        }
    }

    public void SetSfx(bool _IsActive){
        sfx = _IsActive;
        PlayerPrefs.SetString("Sfx", _IsActive.ToString());
    }
    
    public void GetSfx(){
        if(PlayerPrefs.GetString("Sfx") == "False"){
            sfx = false;
        } else{
            sfx = true;
        }
    }
}
