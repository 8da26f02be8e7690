// Stands in for UnityEngine.Assertions and UnityEngine.Rendering: the scripts import them but use none of
// their members; an internal marker type makes each namespace exist for the compiler.
namespace UnityEngine.Assertions { internal static class AssertionsNamespace { } }
namespace UnityEngine.Rendering { internal static class RenderingNamespace { } }
