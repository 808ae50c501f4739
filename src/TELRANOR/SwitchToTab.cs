/*
 * Stores a serialized integer on an object that must also have a Toggle.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    [RequireComponent(typeof(Toggle)), DisallowMultipleComponent]
    public class SwitchToTab : MonoBehaviour
    {
        [SerializeField]
        private int switchToThis = 0;
    }
}
