// Namespaces 007's export files import and use nothing from (older names of other parts).
namespace LbImportHoles { internal static class WeltaDorUsingAnchor { } }
namespace LbImportHoles.Component.Tree { internal static class WeltaDorUsingAnchor { } }
namespace AppDataMapToRevit.Component { internal static class WeltaDorUsingAnchor { } }
namespace AppDataMapToRevit.Utility { internal static class WeltaDorUsingAnchor { } }
namespace LBIM.Data.PDS4 { internal static class WeltaDorUsingAnchor { } }
namespace LBIM.NetProxyServer { internal static class WeltaDorUsingAnchor { } }
