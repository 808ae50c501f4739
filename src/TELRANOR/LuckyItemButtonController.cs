/*
 * Enables the lucky item button each frame, but only when no purchase is in progress and the low
 * player data has no pending dynamic luck events.
 */
using EVROLIN;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class LuckyItemButtonController : MonoBehaviour
    {
        [SerializeField] private Button button;

        private LowPlayerData lowPlayerData;

        public void Awake()
        {
            this.lowPlayerData = GameEntry.Instance.lowPlayerDataObject.Data;
        }

        public void Update()
        {
            this.button.interactable = !FMod.Purchaser.Instance.IsPurchasing
                                       && this.lowPlayerData.dynamicLuckEvents.Count == 0;
        }
    }
}
