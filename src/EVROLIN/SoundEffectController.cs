/*
 * Scales each effect AudioSource by a global effect volume held in the static SoundManager.
 * SoundManager reads both volumes from PlayerPrefs in its static constructor, and each volume
 * setter raises OnAudioSettingChange. Every SoundEffectController applies maxVolume times
 * EffectVolume in Start and again on each event, and it unsubscribes in OnDestroy. Setting a
 * volume does not persist it: SaveSetting must be called to write the current values back.
 */
using UnityEngine;

namespace EVROLIN
{
    [RequireComponent(typeof(AudioSource))]
    public class SoundEffectController : MonoBehaviour
    {
        [SerializeField, HideInNormalInspector] private AudioSource audioSource;
        /// <summary>
        /// Upper bound for this source. The applied volume is this times SoundManager.EffectVolume,
        /// e.g. 0.5 × 0.84 = 0.42.
        /// </summary>
        [SerializeField, Range(0, 1)] private float maxVolume = 1;

        /// <summary>
        /// Runs when the component is added or reset in the editor, and caches the required
        /// AudioSource into the serialized field.
        /// </summary>
        public void Reset()
        {
            this.audioSource = GetComponent<AudioSource>();
        }

        private void Start()
        {
            this.audioSource.volume = GetVolume();

            SoundManager.OnAudioSettingChange += SoundManager_OnSoundSettingChange;
        }

        private void SoundManager_OnSoundSettingChange()
        {
            this.audioSource.volume = GetVolume();
        }

        public void OnDestroy()
        {
            // The event is static and outlives this object, so without this removal it would keep
            // calling into a destroyed component.
            SoundManager.OnAudioSettingChange -= SoundManager_OnSoundSettingChange;
        }

        private float GetVolume()
        {
            return this.maxVolume * SoundManager.EffectVolume;
        }
    }

    public static class SoundManager
    {
        public static event System.Action OnAudioSettingChange;

        public static float EffectVolume
        {
            get => effectVolume;
            set
            {
                effectVolume = value;
                if (OnAudioSettingChange != null) OnAudioSettingChange();
            }
        }

        public static float MusicVolume
        {
            get => musicVolume;
            set
            {
                musicVolume = value;
                // Raises the same event as EffectVolume, so effect listeners also re-read their
                // volume when only the music volume changes.
                if (OnAudioSettingChange != null) OnAudioSettingChange();
            }
        }

        private const float DefaultMusicVolume = 0.5f;
        private const float DefaultEffectVolume = 0.84f;
        private static float effectVolume;
        private static float musicVolume;

        /// <summary>
        /// Defaults are assigned first and then overwritten by stored values; a missing key falls
        /// back to the same default.
        /// </summary>
        static SoundManager()
        {
            effectVolume = DefaultEffectVolume;
            musicVolume = DefaultMusicVolume;

            LoadSetting();
        }

        private static void LoadSetting()
        {
            effectVolume = PlayerPrefs.GetFloat("EffectVolume", DefaultEffectVolume);
            musicVolume = PlayerPrefs.GetFloat("MusicVolume", DefaultMusicVolume);
        }

        public static void SaveSetting()
        {
            PlayerPrefs.SetFloat("EffectVolume", effectVolume);
            PlayerPrefs.SetFloat("MusicVolume", musicVolume);
        }
    }
}
