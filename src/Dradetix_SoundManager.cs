/*
 * Plays the game's click, attack and pickup clips through one effect AudioSource, and enables the
 * BGM and effect sources from saved settings. Awake sets the static instance. Start reads the
 * Sound and SoundEffect keys once and treats a missing key as on.
 */
using UnityEngine;

public class Dradetix_SoundManager : MonoBehaviour
{
    [Header("Audio Sources")]
    public AudioSource      _BGM;               //BGM
    public AudioSource      _SoundEffect;       //Sound

    [Header("Audio Clip")]
    public AudioClip        _clickAudioClip;
    public AudioClip        _menuClickAudioClip;
    public AudioClip        _attackNormalAudioClip;
    public AudioClip        _attackDualAudioClip;
    public AudioClip        _attackAtOnceAudioClip;
    public AudioClip        _pickupAudioClip;

    public static            Dradetix_SoundManager instance;


    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        if (_BGM != null)
        {
            int sound = PlayerPrefs.HasKey("Sound") ? PlayerPrefs.GetInt("Sound") : 1;
            
            // Only a stored value of 0 or below disables the source. The setters below write the
            // key but do not touch the sources, so a change takes effect at the next Start.
            _BGM.enabled = (sound > 0) ? true : false;
        }            

        if (_SoundEffect != null)
        {
            int effect = PlayerPrefs.HasKey("SoundEffect") ? PlayerPrefs.GetInt("SoundEffect") : 1;
            _SoundEffect.enabled = (effect > 0) ? true : false;
        }
    }

    /// <summary>
    /// Writes the same PlayerPrefs keys as Dradetix_Option.
    /// </summary>
    public void SetSound(bool on)
    {
        PlayerPrefs.SetInt("Sound", (on) ? 1 : 0);
    }

    public void SetSoundEffect(bool on)
    {
        PlayerPrefs.SetInt("SoundEffect", (on) ? 1 : 0);
    }




    /// <summary>
    /// Each play method needs _SoundEffect assigned. It plays its clip once at full volume and does
    /// not stop clips already playing.
    /// </summary>
    public void ClickSnd()
    {
        _SoundEffect.PlayOneShot(_clickAudioClip, 1.0f);
    }
    public void AttackNormalSnd()
    {
        _SoundEffect.PlayOneShot(_attackNormalAudioClip, 1.0f);
    }
    public void AttackDualSnd()
    {
        _SoundEffect.PlayOneShot(_attackDualAudioClip, 1.0f);
    }
    public void AttackAtOnceSnd()
    {
        _SoundEffect.PlayOneShot(_attackAtOnceAudioClip, 1.0f);
    }
    public void ClickMenuSnd()
    {
        _SoundEffect.PlayOneShot(_menuClickAudioClip, 1.0f);
    }
    public void ClickItemSnd()
    {
        _SoundEffect.PlayOneShot(_pickupAudioClip, 1.0f);
    }
}
