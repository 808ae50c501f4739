/*
 * Keeps one background music source alive across scene loads and crossfades it against temporary
 * clips. Queuing a clip starts a cycle: the background fades down while the clips fade up, and the
 * cycle waits until no clip is playing or StopTemporaryMusic is called. It then fades back, stops
 * the clips and starts a new cycle for any clips queued in the meantime. Background volume is
 * maxVolume × the sound manager's music volume × volumeScale. Each temporary clip gets the
 * complementary scale, so the two move in opposite directions during a transition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TELRANOR;

public class LifeTimeMusic : MonoBehaviour 
{
	/// <summary>
	/// Set by the first instance to wake; any later copy destroys its own GameObject in Awake.
	/// </summary>
	public static LifeTimeMusic Instance { get; set; }

	[SerializeField, Range(0, 1)] private float maxVolume = 1;

	[Space]
	[SerializeField, Range(0.1f, 2)] private float startTransitionTime = 0.5f;
	[SerializeField, Range(0.1f, 2)] private float finishTransitionTime = 0.5f;
	
	private AudioSource audioSource;

	/// <summary>
	/// 1 means the background plays at its full level; it drops to 0 while temporary music plays.
	/// </summary>
	private float volumeScale = 1;
	private float temporaryVolumeScale = 1;

	private bool isPlayingTemporaryMusic = false;
	private bool isFinishingTemporaryMusic = false;
	private bool forceStopTemporaryMusic = false;

	/// <summary>
	/// Holds the clips of the current cycle plus any queued during a fade-out; the fade-out removes
	/// only the first finishingCount entries.
	/// </summary>
	private List<ScaledAudioClip> temporaryMusic = new List<ScaledAudioClip>();

	public void Awake()
	{
		if (Instance == null)
		{
			Instance = this;

			audioSource = GetComponent<AudioSource>();
			audioSource.volume = GetVolume();

			EVROLIN.SoundManager.OnAudioSettingChange += SoundManager_OnAudioSettingChange;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	public void StopTemporaryMusic()
	{
		forceStopTemporaryMusic = true;
	}

	public void PlayTemporaryMusic(ScaledAudioClip scaledAudioClip)
	{
		temporaryMusic.Add(scaledAudioClip);

		if(isFinishingTemporaryMusic)
		{
			// Played once the fading music has stopped
			return;
		}

		// Inside a running cycle the clip joins at the current crossfade level; otherwise a new
		// cycle starts.
		if(isPlayingTemporaryMusic)
		{
            scaledAudioClip.SetVolumeScale(temporaryVolumeScale);
			scaledAudioClip.Play();
		}
		else
		{
			StartCoroutine(PlayTemporaryMusicCoroutine());
		}
	}
	
	private IEnumerator PlayTemporaryMusicCoroutine()
	{
		isPlayingTemporaryMusic = true;
		forceStopTemporaryMusic = false;

		PlayAllTemporaryMusic();

		// Transit(p, false) sets volumeScale to 1 - p, so the background goes from full to silent
		// over startTransitionTime.
		yield return StartCoroutine(CoroutineHelper.DoFor(delegate(float p)
		{
			Transit(p, false);

		}, startTransitionTime, false));

		while(IsAnyTemporaryMusicPlaying())
		{
			if(forceStopTemporaryMusic)
			{
				break;
			}

			yield return null;
		}

		isFinishingTemporaryMusic = true;
		// Counts the clips of this cycle so that clips added during the fade-out stay in the list
		// for the next cycle.
		int finishingCount = temporaryMusic.Count;

		yield return StartCoroutine(CoroutineHelper.DoFor(delegate(float p)
		{
			Transit(p, true);

		}, finishTransitionTime, false));

		StopAllTemporaryMusic();

		temporaryMusic.RemoveRange(0, finishingCount);
		isPlayingTemporaryMusic = false;
		isFinishingTemporaryMusic = false;

		// Clips queued while this cycle was finishing get a fresh cycle of their own.
		if(temporaryMusic.Count > 0)
		{
			StartCoroutine(PlayTemporaryMusicCoroutine());
		}
	}

	private void Transit(float progress, bool inverse)
	{
		// For example, progress 0.25 with inverse false gives volumeScale 0.75 and temporary clips
		// at 0.25 × music volume; inverse true gives the reverse.
		volumeScale = inverse == true ? progress : (1 - progress);

		temporaryVolumeScale = (1 - volumeScale) * EVROLIN.SoundManager.MusicVolume;

		audioSource.volume = GetVolume();
		SetVolumeScaleAllTemporaryMusic(temporaryVolumeScale);
	}

	private void SoundManager_OnAudioSettingChange()
	{
		audioSource.volume = GetVolume();
	}

	private float GetVolume()
	{
		return maxVolume * EVROLIN.SoundManager.MusicVolume * volumeScale;
	}

	private void PlayAllTemporaryMusic()
	{
		foreach (ScaledAudioClip item in temporaryMusic)
		{
			item.Play();
		}
	}

	private void StopAllTemporaryMusic()
	{
		foreach (ScaledAudioClip item in temporaryMusic)
		{
			item.Stop();
		}
	}

	private void SetVolumeScaleAllTemporaryMusic(float volume)
	{
		foreach (ScaledAudioClip item in temporaryMusic)
		{
			item.SetVolumeScale(volume);
		}
	}

	private bool IsAnyTemporaryMusicPlaying()
	{
		foreach (ScaledAudioClip item in temporaryMusic)
		{
			if(item.IsPlaying)
			{
				return true;
			}
		}

		return false;
	}
}
