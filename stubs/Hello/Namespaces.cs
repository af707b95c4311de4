// Stand-in for the studio framework's namespaces that the game's files only import.
// Not the framework's code.
namespace Hello.Core { internal class HelloCorePlaceholder { } }
namespace Hello.Controls { internal class HelloControlsPlaceholder { } }
namespace Hello.Utils { internal class HelloUtilsPlaceholder { } }
namespace Hello.Yield { internal class HelloYieldPlaceholder { } }
namespace Hello.Extensions { internal class HelloExtensionsPlaceholder { } }
namespace Hello.Animation { internal class HelloAnimationPlaceholder { } }
namespace Hello.TextureAtlas { internal class HelloTextureAtlasPlaceholder { } }
namespace HelloUtilities { internal class HelloUtilitiesPlaceholder { } }
namespace GeneratedTypes { internal class GeneratedTypesPlaceholder { } }
namespace Bratetec.Networking { internal class BratetecNetworkingPlaceholder { } }
