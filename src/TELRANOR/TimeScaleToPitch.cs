/*
 * Each frame, sets an AudioSource's pitch to Time.timeScale, so sound speeds up and slows down
 * with the game. Reset fills the hidden AudioSource field from the same object when the component
 * is added or reset in the editor.
 */
using UnityEngine;

namespace TELRANOR
{
    [SerializeField]
    public class TimeScaleToPitch : MonoBehaviour
    {
        [SerializeField, HideInInspector] private AudioSource audioSource;


        public void Reset()
        {
            audioSource = GetComponent<AudioSource>();
        }

        public void Update()
        {
            audioSource.pitch = Time.timeScale;
        }
    }
}
