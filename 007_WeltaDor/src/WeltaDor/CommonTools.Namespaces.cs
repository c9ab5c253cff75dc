// A namespace CommonTools.cs imports and uses nothing from (another version's hole import).
namespace LbImportHoles { internal static class PdsNamespaceAnchor { } }
