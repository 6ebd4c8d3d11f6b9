// Stand-in for the outside Dew.* DSP library, written from this program's calls: the namespaces
// that the program imports but takes no type from. Each holds one internal placeholder so that it
// exists in the compiled library.
namespace Dew { internal static class NamespacePlaceholder { } }
namespace Dew.Math.Tools { internal static class NamespacePlaceholder { } }
namespace Dew.Math.Interop { internal static class NamespacePlaceholder { } }
namespace Dew.Math.Forms { internal static class NamespacePlaceholder { } }
namespace Dew.Math.Controls { internal static class NamespacePlaceholder { } }
namespace Dew.Math.IO { internal static class NamespacePlaceholder { } }
namespace Dew.Math.Filters { internal static class NamespacePlaceholder { } }
namespace Dew.Signal.Audio { internal static class NamespacePlaceholder { } }
namespace Dew.Signal.Transforms { internal static class NamespacePlaceholder { } }
namespace Dew.Signal.IO { internal static class NamespacePlaceholder { } }
