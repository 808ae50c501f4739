/*
 * A list of events set in the inspector, invoked one after the other in list order on Dispatch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace FENRADEX.Core.Architecture
{
    [Serializable]
    public class OrderedEventDispatcher
    {
        [SerializeField] private List<UnityEvent> events = new List<UnityEvent>();

        public void Dispatch()
        {
            foreach (var e in events)
            {
                e.Invoke();
            }
        }
    }
}
