// Stand-in for the Spine animation runtime's namespaces, which the level list imports and never
// uses; not its code.
namespace Spine
{
    internal static class NamespaceMarker
    {
    }
}

namespace Spine.Unity
{
    internal static class NamespaceMarker
    {
    }
}
