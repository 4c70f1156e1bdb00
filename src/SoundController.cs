/*
 * Central audio: a static instance serves a shuffled music playlist and a pool of effect sources,
 * and stores both volumes in IO.data. Start shuffles and starts the music and restores the sliders
 * from the saved volumes. Update moves to the next track once the music stops, while the game is
 * playing or no GameController exists. Every effect method routes through PlaySound, which uses
 * the first idle source.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    public AudioSource musicSource;
    public AudioSource[] soundSources;

    public AudioClip UIButton;
    public AudioClip[] arrowShots;
    public AudioClip arrowHitTarget;
    public AudioClip arrowHitGround;
    public AudioClip arrowHitPole;
    public AudioClip bowString;
    public AudioClip hitTarget;
    public AudioClip hitBullsEye;
    public AudioClip bonusOpen;
    public AudioClip newRecord;
    public AudioClip gameOver;
    public AudioClip applausesound;
    public AudioClip wonapplause;
    public AudioClip error_sound;
    public AudioClip reward_sound;


    public AudioClip[] tracks;
    int track_id;

    /// <summary>
    /// Set in Awake; Shooter reaches the clips and methods through it.
    /// </summary>
    public static SoundController data;

    bool playedNR = false;

    public Slider musicVolumeSlider;
    public Slider soundVolumeSlider;

    void Awake()
    {
        data = this;
    }

    void Start()
    {
        ShuffleTracks();
        PlayNextTrack();

        // Restores the saved music volume to both the source and its slider.
        musicVolumeSlider.value = this.musicSource.volume = IO.data.music_volume;
        soundVolumeSlider.value = IO.data.sound_volume;

        SetSoundVolume(IO.data.sound_volume);
    }

    void Update()
    {
        if (!this.musicSource.isPlaying)
        {
            // Music advances only while the game is playing or when no GameController is present.
            if ((GameController.data == null) || GameController.data.isPlaying == true)
            {
                PlayNextTrack();
            }
        }
    }

    public void SetMusicVolume(float newVolume)
    {
        // Chained assignment both applies the volume and saves it.
        this.musicSource.volume = IO.data.music_volume = newVolume;
    }

    /// <summary>
    /// Applies one volume to every effect source and saves it.
    /// </summary>
    public void SetSoundVolume(float newVolume)
    {
        foreach (AudioSource s in this.soundSources)
        {
            s.volume = newVolume;
        }

        IO.data.sound_volume = newVolume;
    }

    /// <summary>
    /// Swap shuffle: each slot i swaps with a random index from i to the end (integer Random.Range
    /// excludes the max), so three tracks give 3 × 2 × 1 equally likely orders.
    /// </summary>
    void ShuffleTracks()
    {
        for (int i = 0; i < this.tracks.Length; ++i)
        {
            AudioClip tmp = this.tracks[i];
            int num = Random.Range(i, this.tracks.Length);

            this.tracks[i] = this.tracks[num];
            this.tracks[num] = tmp;
        }
    }

    public void PlayUIButton()
    {
        this.PlaySound(this.UIButton);
    }

    /// <summary>
    /// Advances before playing and wraps at the end: with three tracks the indices played are 1, 2,
    /// 0, 1, and so on.
    /// </summary>
    public void PlayNextTrack()
    {
        track_id++;

        if (track_id == this.tracks.Length)
        {
            track_id = 0;
        }

        this.musicSource.clip = this.tracks[track_id];
        this.musicSource.Play();
    }

    public void PlayArrowShot()
    {
        this.PlaySound(this.arrowShots[Random.Range(0, this.arrowShots.Length)]);
    }

    public void PlayArrowHitTarget()
    {
        this.PlaySound(this.arrowHitTarget);
    }
    public void PlayArrowHitPole()
    {
        this.PlaySound(this.arrowHitPole);
    }

    public void PlayArrowHitGround()
    {
        this.PlaySound(this.arrowHitGround);
    }

    public void PlayHitTarget()
    {
        this.PlaySound(this.hitTarget);
    }

    public void PlayHitBullsEye()
    {
        this.PlaySound(this.hitBullsEye);
    }

    public void PlayBonusOpen()
    {
        this.PlaySound(this.bonusOpen);
    }

    public void PlayNewRecord()
    {
        this.PlaySound(this.newRecord);
    }

    public void PlayGameOver()
    {
        this.PlaySound(this.gameOver);
    }

    public void PlayApplauseSound()
    {
        this.PlaySound(this.applausesound);
    }
    public void PlayWonApplauseSound()
    {
        this.PlaySound(this.wonapplause);
    }
    public void PlayErrorSound()
    {
        this.PlaySound(this.error_sound);
    }
    public void PlayRewardSound()
    {
        this.PlaySound(this.reward_sound);
    }

    /// <summary>
    /// Plays on the first source not currently playing; if all sources are busy, the clip is
    /// dropped.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        foreach (AudioSource s in this.soundSources)
        {
            if (s.isPlaying == false)
            {
                s.PlayOneShot(clip);
                break;
            }
        }
    }
}
