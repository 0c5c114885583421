using UnityEngine;

/// <summary>
/// Plays the background music and the sounds and voices. Created on first use and kept across
/// scene loads. Clips are loaded from Resources/Audio each time; where a clip is missing nothing
/// plays.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance;
    public static AudioManager instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject();
                go.name = "AudioManager";
                _instance = go.AddComponent<AudioManager>();
            }
            return _instance;
        }
    }

    private string audioPath = "Audio/";
    /// <summary>
    /// Folder of the local voices, set by LanguageManager; Chinese has its own, the others use the
    /// English voices.
    /// </summary>
    private string voiceLoadPath = "English";
    private AudioSource musicSource;
    private AudioSource soundSource;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        soundSource = gameObject.AddComponent<AudioSource>();
    }

    public void SetVoiceLoadPath(string language)
    {
        voiceLoadPath = language;
    }

    public void PlayBgMusic()
    {
        PlayMusic("bg_start");
    }

    public void PlayGameBgMusic()
    {
        PlayMusic("bg_game");
    }

    public void PlayTrainGameBgMusic()
    {
        PlayMusic("bg_train");
    }

    public void PlayButtonSound()
    {
        PlaySound("button");
    }

    public void PlayWrongButton()
    {
        PlaySound("button_wrong");
    }

    public void PlaySound(string name)
    {
        PlayClip("Sound/" + name);
    }

    /// <summary>
    /// The tile sounds of the letter grid, "tile1" upwards.
    /// </summary>
    public void PlaywordSound(string name)
    {
        PlayClip("Word/" + name);
    }

    public void PlayEnglishVoice(string word)
    {
        PlayClip("Voice/English/" + word);
    }

    /// <summary>
    /// The word spoken in the current language's voice.
    /// </summary>
    public void PlayVoice(string word)
    {
        PlayClip("Voice/" + voiceLoadPath + "/" + word);
    }

    /// <summary>
    /// The music loops, and a track already playing is not restarted.
    /// </summary>
    private void PlayMusic(string name)
    {
        AudioClip clip = Resources.Load<AudioClip>(audioPath + "Music/" + name);
        if (clip != null && !(musicSource.clip == clip && musicSource.isPlaying))
        {
            musicSource.clip = clip;
            musicSource.Play();
        }
    }

    private void PlayClip(string path)
    {
        AudioClip clip = Resources.Load<AudioClip>(audioPath + path);
        if (clip != null)
        {
            soundSource.PlayOneShot(clip);
        }
    }
}
