/*
 * Parents a GameObject to a named slot of a DragonBones armature so that it follows that slot.
 * AttemptToAttach returns false while the armature has not been built yet and throws if the slot
 * is missing. StartAttemptToAttach tries once and, if that fails, keeps retrying on the following
 * frames.
 */
using System;
using System.Collections;
using DragonBones;
using UnityEngine;

namespace TELRANOR
{
    public class DBAttacher : MonoBehaviour
    {
        [SerializeField]
        private GameObject attachment;

        [SerializeField]
        private string slotName;

        [SerializeField]
        private UnityArmatureComponent unityArmatureComponent;

        /// <summary>
        /// Use it images are not loaded right away at Start.
        /// </summary>
        public void StartAttemptToAttach()
        {
            if (!AttemptToAttach())
            {
                StartCoroutine(AttemptToAttachLoop());
            }
        }

        [ContextMenu("AttemptToAttach")]
        public bool AttemptToAttach()
        {
            Armature armature = unityArmatureComponent.armature;

            //Images were not initialized yet
            if (armature == null)
            {
                return false;
            }

            UnitySlot unitySlot = unityArmatureComponent.armature.GetSlot(slotName) as UnitySlot;

            if (unitySlot == null)
            {
                throw new Exception(string.Format("Slot {0} not found", slotName));
            }

            Attach(unitySlot);
            return true;
        }

        private void Attach(UnitySlot unitySlot)
        {
            // The attachment goes under the slot's display object with a zero local offset, and
            // its world rotation is reset to identity.
            Transform slotParent = unitySlot._uiDisplay.transform;
            attachment.transform.SetParent(slotParent);
            attachment.transform.localPosition = Vector3.zero;
            attachment.transform.rotation = Quaternion.identity;
        }

        private IEnumerator AttemptToAttachLoop()
        {
            int count = 0;

            while (!AttemptToAttach())
            {
                count++;
                // With the first failure in StartAttemptToAttach and an immediate retry here, the
                // third failure inside this loop throws, so the loop waits at most two frames for
                // the armature.
                if (count == 3)
                {
                    throw new Exception();
                }
                yield return null;
            }
        }
    }
}
