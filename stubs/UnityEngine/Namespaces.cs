// Stand-in for two Unity namespaces that src/ names in using lines but takes nothing from; a
// namespace only exists with a type in it.
namespace UnityEngine.UI
{
    static class NamespaceMarker { }
}

namespace UnityEngine.SceneManagement
{
    static class NamespaceMarker { }
}
