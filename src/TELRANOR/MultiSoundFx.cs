/*
 * Lets one sound effect play overlapping copies through the general pool. The first Play registers
 * this object as a pool prototype. Later calls play on this object if it is idle and not pooled,
 * and otherwise on a copy taken from the pool. Each playing object re-enables itself, and its
 * Update returns it to the pool and disables it once its source stops.
 */
using FENRADEX.Core.Architecture.Pool;
using EVROLIN;
using UnityEngine;

namespace TELRANOR
{
    /// <summary>
    /// Do not put multiple audio clip in this component!
    /// Because when this component is stopped, it will be pushed to the pool.
    /// </summary>
    [RequireComponent(typeof(AudioSource), typeof(SoundEffectController))]
    public class MultiSoundFx : GeneralPoolMember
    {
        [SerializeField, HideInInspector] private AudioSource audioSource;

        private bool inited;


        public void Reset()
        {
            this.audioSource = GetComponent<AudioSource>();
            // Keeps the source silent on activation, so sound only starts through Play.
            this.audioSource.playOnAwake = false;
        }

        public void Update()
        {
            if (!this.audioSource.isPlaying)
            {
                TryReturnToPool();
                // Disabling stops this check until PlayAsInstance enables the component again.
                this.enabled = false;
            }
        }

        public void Play()
        {
            if (!inited)
            {
                Init();
            }

            if (!InPool && !audioSource.isPlaying)
            {
                PlayAsInstance();
            }
            else
            {
                // Takes a copy by this prototype's id so that a busy source is not restarted.
                MultiSoundFx instance = Pool.TakeInstance(PrototypeId) as MultiSoundFx;
                instance.PlayAsInstance();
            }
        }

        private void Init()
        {
            GameEntry.Instance.GeneralPool.PushPrototype(this);
            this.Pool = GameEntry.Instance.GeneralPool;
            this.inited = true;
        }

        private void PlayAsInstance()
        {
            this.enabled = true;
            audioSource.Play();
        }
    }
}
