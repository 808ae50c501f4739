/*
 * A component that a GeneralPool hands out. The pool gives it the id of its prototype; a member
 * returned to the pool is free to be handed out again.
 */
using UnityEngine;

namespace FENRADEX.Core.Architecture.Pool
{
    public class GeneralPoolMember : MonoBehaviour
    {
        public int PrototypeId { get; internal set; }
        public GeneralPool Pool { get; set; }
        public bool InPool { get; internal set; }

        /// <summary>
        /// False when the member has no pool or is already in it.
        /// </summary>
        public bool TryReturnToPool()
        {
            if (Pool == null || InPool)
            {
                return false;
            }

            InPool = true;
            return true;
        }
    }
}
