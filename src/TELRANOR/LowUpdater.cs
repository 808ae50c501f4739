namespace TELRANOR
{
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// Lowers the Update Speed of your class. Useful for big perfmorance Update classes.
    /// Simpler/Optimized models would use Events instead so the loops would be less frequentioned.
    /// </summary>
    public class LowUpdater : MonoBehaviour
    {
        [Header("LowUpdater")]
        [SerializeField] private float interval = 1;

        public void OnEnable()
        {
            StartCoroutine(RunLowUpdate());
        }

        public void OnDisable()
        {
            StopAllCoroutines();
        }

        IEnumerator RunLowUpdate()
        {
            yield return null;
            while (true)
            {
                LowUpdate();
                yield return new WaitForSeconds(interval);
            }
        }

        /// <summary>
        /// Implement your low frequency updates in this function.
        /// </summary>
        protected virtual void LowUpdate()
        {
            // to implement in derived class
        }
    }
}
