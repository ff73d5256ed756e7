/*
 * Plays the open clip for POPUP_OPEN and the close clip for any other value, through the one
 * serialized AudioSource.
 */
using Evvezo.Utils;
using UnityEngine;

public class SoundPalette : SingletonMono<SoundPalette>
{
    public enum SOUND_EFFECT
    {
        POPUP_OPEN,
        POPUP_CLOSE
    }

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip popupOpen, popupClose;

    public void PlaySoundEffect(SOUND_EFFECT soundEffect)
    {
        audioSource.PlayOneShot(soundEffect == SOUND_EFFECT.POPUP_OPEN ? popupOpen : popupClose);
    }
}
