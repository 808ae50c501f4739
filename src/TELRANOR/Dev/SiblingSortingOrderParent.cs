/*
 * Empty component marked to run in edit mode; it has no members.
 */
using UnityEngine;

namespace TELRANOR.Dev
{
    [ExecuteInEditMode]
    public class SiblingSortingOrderParent : MonoBehaviour
    {

    }
}
