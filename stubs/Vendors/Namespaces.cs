// Stand-ins for namespaces the game imports and does not use: each holds one internal marker type,
// since a namespace without a type does not exist for the compiler.
namespace RTLTMPro { internal static class Imported { } }
namespace UnityEngine.Purchasing { internal static class Imported { } }
namespace UnityEngine.Rendering { internal static class Imported { } }
namespace UnityEngine.SceneManagement { internal static class Imported { } }
namespace DG.Tweening.Core { internal static class Imported { } }
namespace DG.Tweening.Plugins.Options { internal static class Imported { } }
