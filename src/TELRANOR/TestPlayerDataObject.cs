/*
 * Asset holding a PlayerData editable in the inspector, which PlayerDataObject.Test_SetToTestData
 * passes to SetCurrentData.
 */
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "TestPlayerDataObject", menuName = "TELRANOR/TestPlayerDataObject")]
    public class TestPlayerDataObject : ScriptableObject
    {
        [SerializeField] private PlayerData data;
        public PlayerData Data
        {
            get
            {
                return data;
            }
        }
    }
}
