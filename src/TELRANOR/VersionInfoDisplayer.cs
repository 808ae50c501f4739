/*
 * Writes the fixed build label, a dash and Unity's Application.version into the FormatedText on
 * Awake.
 */
using FMod;
using UnityEngine;

namespace TELRANOR
{
    public class VersionInfoDisplayer : MonoBehaviour
    {
        [SerializeField]
        private FormatedText formatedText;

        public void Awake()
        {
            string versionInfo = "rl-1-1-2 - " + Application.version;
            formatedText.SetText(versionInfo);
        }
    }
}
