// Stands in for the Unity engine: UIVertex, one vertex of a UI mesh.
namespace UnityEngine
{
    public struct UIVertex { }
}
