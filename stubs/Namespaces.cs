// Stands in for the namespaces of outside kits that src/ imports but calls nothing from (a tween
// kit, a messaging kit, a network kit, the engine's uGUI). A namespace with no type does not reach
// a referencing assembly, so each holds one empty internal class that only gives it a body.
namespace DG.Tweening { internal static class NamespaceBody { } }
namespace com.ootii.Messages { internal static class NamespaceBody { } }
namespace Shovel { internal static class NamespaceBody { } }
namespace UnityEngine.UI { internal static class NamespaceBody { } }
