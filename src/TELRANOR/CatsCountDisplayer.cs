/*
 * Reports how many cats the player owns, as the Count of the player's cat list whose reference is
 * cached in Awake.
 */
using FMod;
using System.Collections.Generic;

namespace TELRANOR
{
    public class CatsCountDisplayer : ValueDisplayer<int>
    {
        private List<CatData> catDatas;

        public void Awake()
        {
            catDatas = GameEntry.Instance.playerDataObject.Data.catsData;
        }

        protected override int GetCurrentValue()
        {
            return catDatas.Count;
        }
    }
}
