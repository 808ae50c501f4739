/*
 * Asset holding a LowPlayerData editable in the inspector, which
 * LowPlayerDataObject.Test_SetToTestData passes to SetCurrentData.
 */
using UnityEngine;

namespace TELRANOR
{
    [CreateAssetMenu(fileName = "TestLowPlayerDataObject", menuName = "TELRANOR/TestLowPlayerDataObject")]
    public class TestLowPlayerDataObject : ScriptableObject
    {
        [SerializeField] private LowPlayerData data;
        public LowPlayerData Data
        {
            get
            {
                return data;
            }
        }
    }
}
