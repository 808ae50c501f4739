namespace TELRANOR
{
    using FENRADEX.Core.Architecture;
    using UnityEngine;

    /// <summary>
    /// Create a one time execution for Fixed Update. Charges on first enablement and disables itself after.
    /// </summary>
    [RequireComponent(typeof(OneTimeFixedUpdateCompanion))]
    public class OneTimeFixedUpdate : MonoBehaviour
    {
        [SerializeField] private OrderedEventDispatcher onOneTimeFixedUpdate = new OrderedEventDispatcher();

        public void FixedUpdate()
        {
            onOneTimeFixedUpdate.Dispatch();
            enabled = false;
        }
    } 
}
