// Namespaces LBIMExcelUtility.cs names in usings and nothing declares; it uses no type from them.
namespace AppDataMapToRevit.Component { internal static class NamespaceAnchor { } }
namespace AppDataMapToRevit.Utility { internal static class NamespaceAnchor { } }
namespace LbImportHoles.Component.Tree { internal static class NamespaceAnchor { } }
