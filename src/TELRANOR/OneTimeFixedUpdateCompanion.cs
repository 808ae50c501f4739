namespace TELRANOR
{
    using UnityEngine;

    /// <summary>
    /// Companion Class for one time fixed update. Re-enables it whenever this component gets enabled.
    /// </summary>
    public class OneTimeFixedUpdateCompanion : MonoBehaviour
    {
        public void OnEnable()
        {
            var oneTimeFixedUpdater = GetComponent<OneTimeFixedUpdate>();

            if (oneTimeFixedUpdater != null)
                oneTimeFixedUpdater.enabled = true;
        }
    } 
}
