/*
 * Wraps an AudioSource so that playback starts at a set offset and the volume is an external scale
 * times a per-clip ceiling.
 */
using UnityEngine;

public class ScaledAudioClip : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private float startTime;
    [SerializeField] [Range(0, 1)] private float maxVolume = 1;

    public bool IsPlaying => this.audioSource.isPlaying;

    public void Play()
    {
        this.audioSource.Play();
        // Seeks to startTime once Play has started the clip.
        this.audioSource.time = this.startTime;
    }

    public void Stop()
    {
        this.audioSource.Stop();
    }

    public void SetVolumeScale(float volumeScale)
    {
        // E.g. a scale of 0.5 with maxVolume 0.8 gives 0.4.
        this.audioSource.volume = volumeScale * this.maxVolume;
    }
}
