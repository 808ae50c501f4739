/*
 * Empty MonoBehaviour in the TELRANOR namespace with no fields or methods.
 */
using UnityEngine;

namespace TELRANOR
{
    public class CollectResultView : MonoBehaviour
    {

    }
}
