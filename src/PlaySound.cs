/*
 * Keeps one persistent sound player across scene loads, which other code reaches through the
 * static instance. Background music follows the static target flag, checked every frame in Update.
 * Effects play as one-shots through public methods, each gated by SoundSetting.isSoundOn. Audio
 * sources are created in Start, so the play methods depend on Start having run.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
    public AudioClip bgMusic;

    public AudioClip swipeSound;

    public AudioClip newRecord;

    public AudioClip starSound_1, starSound_2, starSound_3;

    public AudioClip winSound;

    public AudioClip stunt_Flip_sound;

    public AudioClip alertSound;

    public AudioClip buttonSound;

    public AudioClip scoreSound;

    /// <summary>
    /// Set by the first instance to awake; any later PlaySound, such as one in a reloaded scene,
    /// destroys itself, so only the first survives.
    /// </summary>
    static bool isCreated = false;

    public static PlaySound instance;

    public static string currentMusicFlag;

    public static string targetMusicFlag;

    AudioSource audio;

    AudioSource backgroundMusic;

    AudioSource stuntAudio;

    void Awake()
    {
        // Runs before the duplicate check, so every newly loaded instance resets the requested
        // music to menu even when it is then destroyed.
        targetMusicFlag = "menu";
        if (isCreated)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
        isCreated = true;
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        this.transform.gameObject.AddComponent<AudioSource>();
        // The one-shot methods all play through audio, which is assigned only here, so calling
        // them before Start would find it unset.
        audio = GetComponent<AudioSource>();

        this.transform.gameObject.AddComponent<AudioSource>();
        stuntAudio = GetComponent<AudioSource>();

        backgroundMusic = gameObject.AddComponent<AudioSource>();
        backgroundMusic.loop = true;
        backgroundMusic.playOnAwake = true;
        backgroundMusic.clip = bgMusic;
        backgroundMusic.volume = 1f;
        backgroundMusic.pitch = 1f;
        backgroundMusic.rolloffMode = AudioRolloffMode.Linear;
    }

    void Update()
    {
        if(SoundSetting.isSoundOn)
        {
            // While sound is on and music is not set to none, a stopped loop is restarted, for
            // example after sound is switched back on.
            if (targetMusicFlag != "none")
            {
                if (!backgroundMusic.isPlaying)
                    backgroundMusic.Play();
            }
            // Each flag change is handled once: menu restarts the clip from the beginning, none
            // stops it, and any other value is only recorded.
            if (currentMusicFlag != targetMusicFlag)
            {
                if(targetMusicFlag == "menu")
                {
                    backgroundMusic.Play();
                }
                else if (targetMusicFlag == "none")
                {
                    backgroundMusic.Stop();
                }
                currentMusicFlag = targetMusicFlag;
            }
        }
        else
        {
            // With sound off, music is stopped on any frame it is found playing; effects are
            // blocked separately inside each play method.
            if (backgroundMusic.isPlaying)
                backgroundMusic.Stop();
        }
    }

    public void playButtonSound()
    {
        if (SoundSetting.isSoundOn)
        {
            audio.PlayOneShot(buttonSound);
        }
    }

    public void playStuntSound()
    {
        print(stuntAudio.isPlaying);
        if (SoundSetting.isSoundOn)
        {
            print("plAYSTUNT");
            audio.PlayOneShot(stunt_Flip_sound);
        }
    }

    public void playStar1Sound()
    {
        if (SoundSetting.isSoundOn)
        {
            audio.PlayOneShot(starSound_1);
        }
    }

    public void playStar2Sound()
    {
        if (SoundSetting.isSoundOn)
        {
            audio.PlayOneShot(starSound_2);
        }
    }

    public void playStar3Sound()
    {
        if (SoundSetting.isSoundOn)
        {
            audio.PlayOneShot(starSound_3);
        }
    }

    public void playNewRecordSound()
    {
        if (SoundSetting.isSoundOn)
        {
            audio.PlayOneShot(newRecord);
        }
    }

    public void playWinSound()
    {
        if (SoundSetting.isSoundOn)
        {
            audio.PlayOneShot(winSound);
        }
    }

    public void playScoreSound()
    {
        if (SoundSetting.isSoundOn)
        {
            audio.PlayOneShot(scoreSound);
        }
    }

    public void playSwipeSound()
    {
        if (SoundSetting.isSoundOn)
        {
            audio.PlayOneShot(swipeSound);
        }
    }

    public void playAlertSound()
    {
        if (SoundSetting.isSoundOn)
        {
            audio.PlayOneShot(alertSound);
        }
    }
}
