/*
 * Writes a fixed build label into the FormatedText once, on Awake.
 */
using FMod;
using UnityEngine;

namespace TELRANOR
{
    public class VersionDisplayer : MonoBehaviour
    {
        [SerializeField]
        private FormatedText formatedText;

        public void Awake()
        {
            formatedText.SetText("rl-1-1-2");
        }
    }
}
