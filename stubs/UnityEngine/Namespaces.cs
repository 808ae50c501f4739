// Stands in for the Unity engine's Profiling and Analytics parts: the game imports them but uses nothing from them, so only the namespaces exist.
namespace UnityEngine.Profiling { internal static class NamespaceMarker { } }
namespace UnityEngine.Analytics { internal static class NamespaceMarker { } }
