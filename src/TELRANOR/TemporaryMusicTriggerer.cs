/*
 * Forwards requests to play and stop temporary music to the lifeTimeMusic object on GameEntry, and
 * takes the clip to play as an argument.
 */
using UnityEngine;

namespace TELRANOR
{
    public class TemporaryMusicTriggerer : MonoBehaviour
    {
        public void Play(ScaledAudioClip scaledAudioClip)
        {
            GameEntry.Instance.lifeTimeMusic.PlayTemporaryMusic(scaledAudioClip);
        }

        public void StopTemporaryMusic()
        {
            GameEntry.Instance.lifeTimeMusic.StopTemporaryMusic();
        }
    }
}
