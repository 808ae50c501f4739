/*
 * Forwards an integer coin amount to the player data's AddCoins method.
 */
using UnityEngine;

namespace TELRANOR
{
    public class CoinsAdder : MonoBehaviour
    {
        public void Add(int amount)
        {
            GameEntry.Instance.playerDataObject.Data.AddCoins(amount);
        }
    }
}
