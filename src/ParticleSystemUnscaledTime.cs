/*
 * Keeps a particle system animating while the game is paused by stepping it with unscaled time.
 * Once time runs again, it resumes normal playback.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemUnscaledTime : MonoBehaviour
{
    private ParticleSystem particleSystem;

    /// <summary>
    /// True while the system is being stepped by hand, so Play runs only once, on the frame that
    /// time resumes.
    /// </summary>
    private bool isSimulating;

    private void Awake ()
    {
        particleSystem = GetComponent<ParticleSystem>();
    }

    private void Update ()
    {
        if (Time.timeScale < 0.01f)
        {
            isSimulating = true;
            
            particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
        }
        else if (isSimulating)
        {
            isSimulating = false;
            particleSystem.Play();
        }
    }
}
