/*
 * Waits delay seconds of scaled game time after Awake, then asks RemoteSettings to fetch fresh
 * values.
 */
using System.Collections;
using UnityEngine;

namespace TELRANOR
{
    public class SyncRemoteSettings : MonoBehaviour
    {
        [SerializeField] private float delay = 1;

        public void Awake()
        {
            StartCoroutine(SyncDelay());
        }

        private IEnumerator SyncDelay()
        {
            yield return new WaitForSeconds(this.delay);

            RemoteSettings.ForceUpdate();
        }
    }
}
