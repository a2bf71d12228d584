/*
 * Keeps one persistent audio manager that creates two audio sources under the main camera on first
 * use: SoundSource for looping background clips on MusicMixer and SfxSource for effects on
 * effectMixer. Two static flags drive it. IsSoundOn decides whether background and looping effect
 * clips start playing. IsMusicOn decides whether one-shot clips play and whether new sources start
 * enabled. SoundToggling flips IsMusicOn and MusicToggling flips IsSoundOn, and each swaps its
 * button sprite and re-enables or pauses and resumes the sources. Both flags start true when the
 * first instance wakes.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Audio;

public class AudioManager : MonoBehaviour {

    public Sprite SoundBtnEnabledImage;
    public Sprite SoundBtnDisabledImage;
    public Sprite MusicBtnEnabledImage;
    public Sprite MusicBtnDisabledImage;

    // sounds 
    //background sounds
    public AudioClip  GameplayAudioClip;
    //sound button clicked
    public AudioClip  BtnClickClip;
    //close button clicked
    public AudioClip  CloseClickClip;
    // sounds
    public AudioClip  FruitAppearClip;
    public AudioClip  HitFruitClip;
    public AudioClip  SlingShotStretchClip;
    public AudioClip TargetMissClip;
    public AudioClip BodyHitClip;
    public AudioClip ShootClip;
    public AudioClip Timer;
    public AudioClip MenuAudioClip;
    public AudioClip playBtnClip;
    public AudioClip SpecialBtnClip;
    public AudioClip GameOverClip;
    public AudioClip CameraClip;
    public AudioClip ScoreupClip;
    public AudioClip LevelUpClip;
    public AudioClip GoodShotClip;
    public AudioClip AwesomeShotClip;
    public AudioClip ExcellentShotClip;
    
    public static AudioManager Instance = null;

    [HideInInspector]
    public AudioSource SfxSource;
    [HideInInspector]
    public AudioSource SoundSource;

    public bool _soundState;
    public bool _musicState;

    public static bool IsSoundOn;
    public static bool IsMusicOn;

    public Button SoundButton;
    public Button MusicButton;


    public AudioMixerGroup MusicMixer; 
    public AudioMixerGroup effectMixer;


    void Awake()
    {
		// Only the first instance survives scene loads; any later copy destroys itself and returns
		// before resetting the static flags, so toggles made earlier persist.
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyObject(gameObject);
			return;
		}

		IsSoundOn = true;
		IsMusicOn = true;
        
    }
    /// <summary>
    /// The clip is assigned as a looping track at volume v even when IsSoundOn is false, so
    /// MusicToggling or ResumeBgSound can start it later.
    /// </summary>
    public void PlaySingleBg(AudioClip clip, float v)
    {
        if (IsSoundOn)
        {

            SoundSource = checkNullAudioSource(SoundSource);

            setAudioPref(SoundSource, clip, true, v);
            // A nonzero playback time means the source was paused partway, as StopSingle does, so
            // it continues from there rather than restarting.
            if (SoundSource.time != 0)
                SoundSource.UnPause();
            else
                SoundSource.Play();
        }
        else
        {
            SoundSource = checkNullAudioSource(SoundSource);
            setAudioPref(SoundSource, clip, true, v);
        }
    }
    /// <summary>
    /// Sets the effect clip to loop; Play is called only when SfxSource is not already playing.
    /// </summary>
    public void PlaySingleSFX(AudioClip clip,  float v)
    {
        if (IsSoundOn)
		{
			SfxSource = checkNullAudioSourceForEffects(SfxSource);
			setAudioPref(SfxSource, clip, true, v);
			if (!SfxSource.isPlaying) SfxSource.Play();
		}
        else
        {
			SfxSource = checkNullAudioSourceForEffects(SfxSource);
			setAudioPref(SfxSource, clip, true, v);
        }
    }

    /// <summary>
    /// Setting name on a component renames its game object, so each created object under the camera
    /// carries the current clip's name.
    /// </summary>
    void setAudioPref(AudioSource source, AudioClip clip,bool loop,float volume)
    {
        source.name = clip.name;
        source.playOnAwake = false;
        source.loop = loop;
        source.volume = volume;
        source.clip = clip;
    }
	/// <summary>
	/// Gated by IsMusicOn rather than IsSoundOn, and it shares SfxSource with PlaySingleSFX, so it
	/// replaces that source's clip and turns looping off.
	/// </summary>
	public void PlayOnShot(AudioClip clip, float v = 1f)
	{
        if (IsMusicOn)
        {
			SfxSource = checkNullAudioSourceForEffects(SfxSource);
			setAudioPref(SfxSource, clip, false, v);
			if (!SfxSource.isPlaying) SfxSource.Play();
        }
    }

    /// <summary>
    /// Pauses rather than stops, keeping the playback time that the resume paths check.
    /// </summary>
    public void StopSingle()
    {
        if (SoundSource != null)
        {
			if (SoundSource.isPlaying) SoundSource.Pause();
        }
    }
    public void StopSFx()
    {
        if (SfxSource != null)
        {
            SfxSource.Stop();
        }
    }
	public void StopExtraSFx(AudioSource source)
	{
		if (source != null)
		{
			source.Stop();
		}
	}

    public void ResumeBgSound()
    {
        if (IsSoundOn)
        {
            if (SoundSource != null)
            {
                // Plays only while GameManager reports tries left, and never creates a source.
                if(GameManager.Instance.Tries > 0)
                    if(!SoundSource.isPlaying) SoundSource.Play();
            }
        }
    }
    /// <summary>
    /// Given null, builds an unnamed game object under the main camera with a source routed to
    /// MusicMixer; otherwise returns the argument unchanged. A camera tagged MainCamera must exist.
    /// </summary>
    AudioSource checkNullAudioSource(AudioSource audio)
    {
        if (audio == null)
        {
            GameObject tempGO = new GameObject(); // create the temp object
            AudioSource  newSource = tempGO.AddComponent<AudioSource>();
			tempGO.transform.parent = Camera.main.transform;
			newSource.outputAudioMixerGroup = MusicMixer;
			// A source created while IsMusicOn is false stays disabled until SoundToggling turns it on.
			if (!IsMusicOn) newSource.enabled = false;
            return newSource;
        }
        else
        {
            return audio;
        }

    }

    AudioSource checkNullAudioSourceForEffects(AudioSource audio)
    {
        if (audio == null)
        {
            GameObject tempGO = new GameObject(); // create the temp object
            AudioSource newSource = tempGO.AddComponent<AudioSource>();
			tempGO.transform.parent = Camera.main.transform;
			newSource.outputAudioMixerGroup = effectMixer;
			if (!IsMusicOn) newSource.enabled = false;
			return newSource;
        }
        else
        {
            return audio;
        }

    }

    public void SoundToggling()
    {
        Sprite buttonIcon;
        if (IsMusicOn == false)
        {
            buttonIcon = SoundBtnEnabledImage;
            _musicState = true;
            // Enables the sources created while it was off; the background one starts playing.
            if (SfxSource != null) SfxSource.enabled = true;
            if (SoundSource != null && !SoundSource.enabled)
            {
                SoundSource.enabled = true;
                if (IsSoundOn) SoundSource.Play();
            }
        }
        else
        {
            buttonIcon = SoundBtnDisabledImage;
            _musicState = false;
        }
        
		SoundButton.GetComponent<Image>().sprite = buttonIcon;
        // The flag is written last, after the enable step above has read its old value.
        SetMusic(_musicState);
    }


    public void MusicToggling()
    {
        Sprite buttonIcon;
        // Turning off pauses only the background source; the effect source is left running.
        if (IsSoundOn == true)
        {
            buttonIcon = MusicBtnDisabledImage;
            _soundState = false;
            StopSingle();
        }
        else
        {
            buttonIcon = MusicBtnEnabledImage;
            _soundState = true;
            // Only a source already created is resumed here, from where StopSingle paused it.
            if (SoundSource != null)
            {
                if (SoundSource.time != 0) SoundSource.UnPause();
                else if(!SoundSource.isPlaying) SoundSource.Play();
            }
        }

        MusicButton.GetComponent<Image>().sprite = buttonIcon;
        SetSound(_soundState);
    }
    /// <summary>
    /// Writes only the static flag; neither setter touches sources or button sprites.
    /// </summary>
    public void SetSound(bool toggle)
    {
        IsSoundOn = toggle;
    }
    public void SetMusic(bool toggle)
    {
        IsMusicOn = toggle;
    }
}
