/*
 * Empty component that Unity lets be added only alongside a Renderer.
 */
using UnityEngine;

namespace TELRANOR.Dev
{
    [RequireComponent(typeof(Renderer))]
    public class SiblingSortingOrder : MonoBehaviour
    {

    }
}
