/*
 * Component holding an Animator reference assigned in the inspector.
 */
using UnityEngine;

namespace TELRANOR
{
    public class SyncedAnimator : MonoBehaviour
    {
        [SerializeField] private Animator animator;
    }
}
