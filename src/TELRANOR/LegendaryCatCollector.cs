/*
 * Empty MonoBehaviour, marked Obsolete, that holds no members.
 */
using System;
using UnityEngine;

namespace TELRANOR
{
    [Obsolete]
    public class LegendaryCatCollector : MonoBehaviour
    {
        
    }
}
