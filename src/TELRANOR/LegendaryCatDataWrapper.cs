/*
 * Exposes a legendary cat's name and gene together with the id it was loaded under. It owns the
 * asset instance it wraps, and Dispose destroys that instance, so read CatName and Gene before
 * disposing.
 */
using System;

namespace TELRANOR
{
    public class LegendaryCatDataWrapper : IDisposable
    {
        private LegendaryCatData catData;




        public LegendaryCatDataWrapper(LegendaryCatData legendaryCatData, string legendaryUniqueId)
        {
            catData = legendaryCatData;
            LegendaryUniqueId = legendaryUniqueId;
        }

        public string CatName
        {
            get
            {
                return catData.catName;
            }
        }

        public Gene Gene
        {
            get
            {
                return catData.gene;
            }
        }


        public string LegendaryUniqueId
        {
            get;
            private set;
        }


        public void Dispose()
        {
            UnityEngine.Object.Destroy(catData);
        }
    }
}
