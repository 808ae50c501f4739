/*
 * Saves, loads and deletes one gene per cat id through the writable data manager, under the key
 * CatGene_ followed by the id, so cat 7 uses CatGene_7.
 */
using FENRADEX.Core.Architecture.WritableData;
using UnityEngine;

namespace TELRANOR
{
    public class GenesDataManager : MonoBehaviour
    {
        public void SaveGene(Gene gene, int catId) {
            WritableDataManagerProvider.GetManager().SaveData(GetGeneKey(catId), gene);
        }

        public Gene LoadGene(int catId) {
            return WritableDataManagerProvider.GetManager().LoadData<Gene>(GetGeneKey(catId));
        }

        public void TryDeleteGene(int catId) {
            var dataManager = WritableDataManagerProvider.GetManager();
            // Checks the key first, so deleting a gene that was never saved does nothing.
            if (dataManager.ContainsKey(GetGeneKey(catId))) {
                dataManager.DeleteData(GetGeneKey(catId));
            }
        }

        private string GetGeneKey(int catId) {
            return string.Format("CatGene_{0}", catId);
        }
    }
}
