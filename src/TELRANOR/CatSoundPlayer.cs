/*
 * Plays a cat's voice. SetData stores the cat; Play then takes the clip and pitch from that cat
 * and starts the audio source. Update polls the source each frame, so onStop fires once the clip
 * ends. Play is ignored while a sound is still playing.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
    public class CatSoundPlayer : CatComponentDisplayer
    {
        private bool isPlaying;
        private CatData catData;
        [Space]
        [SerializeField]
        private UnityEvent onSetData = new UnityEvent();
        [SerializeField]
        private UnityEvent onPlay = new UnityEvent();
        [SerializeField]
        private UnityEvent onStop = new UnityEvent();

        [SerializeField]
        private AudioSource audioSource;

        public void Update()
        {
            if(isPlaying && !audioSource.isPlaying)
            {
                OnStop();
            }
        }

        public override void SetData(CatData catData)
        {
            this.catData = catData;

            onSetData.Invoke();            
        }

        public void Play()
        {
            if(isPlaying)
            {
                return;
            }

            // Uses the cat from the last SetData call, so SetData must come before Play.
            audioSource.pitch = catData.soundPitch;
            audioSource.clip = GetAudioClip();

            audioSource.Play();
            isPlaying = true;

            onPlay.Invoke();
            FMod.Analytics.LogEvent("Play_Cat_Sound", 1, null);
        }

        public void OnStop()
        {
            isPlaying = false;
            onStop.Invoke();
        }

        private AudioClip GetAudioClip()
        {
            Gene gene = catData.Gene;
            // Fills the gene's feature variant info before it is read; the clip comes from the
            // first active variant of the gene's sound feature.
            GameEntry.Instance.genesPool.SetFeatureVariantsInfoIfNeeded(gene);
            var featureVariantInfo = (gene.sound.GetFirstActiveVariant().featureVariantInfo as SoundFeatureVariantInfo);
            return featureVariantInfo.audioClip;
        }
    }
}
