/*
 * A single MonoBehaviour forwards Unity's Update, FixedUpdate and LateUpdate to registered
 * IManagedUpdate objects, in registration order. The registered objects therefore need no Unity
 * callbacks of their own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    public class ManagedUpdater : MonoBehaviour
    {
        /// <summary>
        /// Duplicates are allowed: an object added twice is called twice per frame, and Remove
        /// drops one entry.
        /// </summary>
        private List<IManagedUpdate> managedUpdateObjects = new List<IManagedUpdate>();

        public void Add(IManagedUpdate managedUpdateObject)
        {
            managedUpdateObjects.Add(managedUpdateObject);
        }

        public bool Remove(IManagedUpdate managedUpdateObject)
        {
            return managedUpdateObjects.Remove(managedUpdateObject);
        }

        private void Update()
        {
            // Add and Remove must not be called from inside a managed callback, because changing a
            // List during foreach throws InvalidOperationException.
            foreach (IManagedUpdate managedUpdateObject in managedUpdateObjects)
            {
                managedUpdateObject.ManagedUpdate();
            }
        }

        private void FixedUpdate()
        {
            foreach (IManagedUpdate managedUpdateObject in managedUpdateObjects)
            {
                managedUpdateObject.ManagedFixUpdate();
            }
        }

        private void LateUpdate()
        {
            foreach (IManagedUpdate managedUpdateObject in managedUpdateObjects)
            {
                managedUpdateObject.ManagedLateUpdate();
            }
        }
    }
}
