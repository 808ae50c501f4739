/*
 * Picks and loads legendary cat assets from Resources. GetRandomLegendaryCat draws an id from the
 * configured list, falling back to testCat when the list is empty. GetLegendaryCat loads
 * "LegendaryData/<id>", clones it and wraps the clone together with its id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "LegendaryCatDataManager", menuName = "TELRANOR/Legendary Cat/DataManager")]
    public class LegendaryCatDataManager : ScriptableObject
    {
        private const string ResourcesPath = "LegendaryData";


        [SerializeField] private string testCat         = string.Empty;
        [SerializeField] private string test_forceId    = string.Empty;

        [SerializeField] private List<string> ids = new List<string>();


        public LegendaryCatDataWrapper GetRandomLegendaryCat()
        {
            var id = PickId();
            return GetLegendaryCat(id);
        }

        private string PickId()
        {
            if (ids.Count == 0)
            {
                return testCat;
            }

            return ListHelper.GetRandomItem<string>(ids);
        }

        public LegendaryCatDataWrapper GetLegendaryCat(string id)
        {
            var catData = Resources.Load<LegendaryCatData>(ResourcesPath + '/' + id);
            if (catData == null)
            {
                // An id with no asset throws instead of returning null.
                throw new Exception(string.Format("Legendary cat not found, id = {0}", id));
            }

            // The wrapper owns the clone and destroys it on Dispose, leaving the loaded asset
            // untouched.
            return new LegendaryCatDataWrapper(Instantiate(catData), id);
        }
    }
}
