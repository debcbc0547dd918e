using UnityEngine;

/// <summary>
/// A character's sounds, one clip each. Silent while the "Audio" setting is off.
/// </summary>
public class CharacterSFX : MonoBehaviour
{
    [SerializeField]
    private AudioSource _audioSource;
    [SerializeField]
    private AudioClip _hitPhysical;
    [SerializeField]
    private AudioClip _hitBio;
    [SerializeField]
    private AudioClip _hitFire;
    [SerializeField]
    private AudioClip _hitOccult;
    [SerializeField]
    private AudioClip _die;
    [SerializeField]
    private AudioClip _walkLoop;
    [SerializeField]
    private AudioClip _armorBlock;
    [SerializeField]
    private AudioClip _attackSwing;

    /// <summary>
    /// A missing "Audio" key counts as on; only a stored 0 turns sound off.
    /// </summary>
    private bool AudioOn
    {
        get { return !PlayerPrefs.HasKey("Audio") || PlayerPrefs.GetInt("Audio") != 0; }
    }

    private void Update()
    {
        // A loop already playing goes quiet when the setting is switched off.
        _audioSource.mute = !AudioOn;
    }

    /// <summary>
    /// While off, a one-shot is dropped, not delayed. PlayOneShot layers over the walk loop without
    /// stopping it.
    /// </summary>
    private void PlayOnce(AudioClip clip)
    {
        if (AudioOn)
        {
            _audioSource.PlayOneShot(clip);
        }
    }

    public void PlayHitPhysical() { PlayOnce(_hitPhysical); }
    public void PlayHitBio() { PlayOnce(_hitBio); }
    public void PlayHitFire() { PlayOnce(_hitFire); }
    public void PlayHitOccult() { PlayOnce(_hitOccult); }
    public void PlayDie() { PlayOnce(_die); }
    public void PlayArmorBlock() { PlayOnce(_armorBlock); }
    public void PlayAttackSwing() { PlayOnce(_attackSwing); }

    public void PlayWalkLoop()
    {
        // While off nothing starts, so a loop requested then stays silent after the setting
        // returns.
        if (!AudioOn)
        {
            return;
        }
        _audioSource.clip = _walkLoop;
        _audioSource.loop = true;
        _audioSource.Play();
    }

    /// <summary>
    /// Loop is cleared too, so the next Play of this source does not repeat.
    /// </summary>
    public void StopAndReset()
    {
        _audioSource.Stop();
        _audioSource.loop = false;
    }
}
