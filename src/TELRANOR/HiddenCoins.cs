/*
 * Grants a fixed coin amount once per id and records the grant in PlayerPrefs under "HiddenCoins_"
 * plus the id, so later calls add nothing.
 */
using UnityEngine;

namespace TELRANOR
{
    public class HiddenCoins : MonoBehaviour
    {
        private const string KeyPrefix = "HiddenCoins_";

        [SerializeField]
        private int amount;
        [SerializeField]
        private string id;

        private string key;

        public void TryAddCBs()
        {
            // The key is built on the first call and reused; two objects with the same id share
            // one grant.
            if(string.IsNullOrEmpty(key))
            {
                key = KeyPrefix + id;
            }

            bool added = PlayerPrefs.GetInt(key, 0) == 1;
            if(added) { return; }

            GameEntry.Instance.playerDataObject.Data.AddCoins(amount);
            PlayerPrefs.SetInt(key, 1);
        }
    }
}
