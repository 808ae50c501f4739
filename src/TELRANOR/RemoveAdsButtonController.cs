/*
 * Raises onAdsDisabled when the low player data says ads were removed. Otherwise it raises
 * onAdsEnabled and waits for the static OnRemovedAds event, whose handler raises onAdsDisabled
 * once and then unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class RemoveAdsButtonController : MonoBehaviour
    {
        [SerializeField] private UnityEngine.Events.UnityEvent onAdsEnabled = new UnityEngine.Events.UnityEvent();
        [SerializeField] private UnityEngine.Events.UnityEvent onAdsDisabled = new UnityEngine.Events.UnityEvent();

        public void Awake()
        {
            if (GameEntry.Instance.lowPlayerDataObject.Data.removedAds)
            {
                this.onAdsDisabled.Invoke();
            }
            else
            {
                this.onAdsEnabled.Invoke();

                PurchaseResultHandler.OnRemovedAds += PurchaseResultHandler_OnRemovedAds;
            }
        }

        private void PurchaseResultHandler_OnRemovedAds()
        {
            this.onAdsDisabled.Invoke();

            PurchaseResultHandler.OnRemovedAds -= PurchaseResultHandler_OnRemovedAds;
        }
    }
}
