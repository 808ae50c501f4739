/*
 * Base for components that yield tutorial objects at run time. TutorialStage enumerates them to
 * highlight or tag them, and calls Finish at stage end to run the OnFinished hook.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    public abstract class TutorialObjectsSupplier : MonoBehaviour, IEnumerable<TutorialObject>
    {
        public abstract IEnumerator<TutorialObject> GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        protected virtual void OnFinished() { }

        public void Finish() => OnFinished();
    }
}
