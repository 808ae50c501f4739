/*
 * Fires onTrue on the first launch, reading IsFirstLaunch from the assigned LowPlayerDataObject
 * or, when none is assigned, from the one on GameEntry.Instance.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TELRANOR
{
    public class IsFirstLaunchConditioner : Conditioner
    {
        [Header("IsFirstLaunchConditioner")]
        [SerializeField]
        LowPlayerDataObject lowPlayerDataObject;

        protected override bool GetValue()
        {
            if (lowPlayerDataObject != null) {
                return lowPlayerDataObject.Data.IsFirstLaunch;
            }
            return GameEntry.Instance.lowPlayerDataObject.Data.IsFirstLaunch;
        }
    }

}
