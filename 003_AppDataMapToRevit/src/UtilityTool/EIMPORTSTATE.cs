namespace AppDataMapToRevit.UtilityTool
{
    /// <summary>
    /// Import state of a component type. 003 names the states EIS_DONOTIMPORT / EIS_IMPORTED, the import form
    /// EIS_OFF / EIS_ON, and the form stores 2 for a big type whose sub-types are partly ticked.
    /// </summary>
    public enum EIMPORTSTATE
    {
        EIS_DONOTIMPORT = 0,
        EIS_OFF = 0,
        EIS_IMPORTED = 1,
        EIS_ON = 1,
        EIS_PART = 2,
    }
}

namespace LBNetProxyServerForTrans
{
    /// <summary>Export component kinds (keys of the export type choice).</summary>
    public enum ComponentType
    {
    }

    public enum ComponentMEPType
    {
    }
}

// Namespaces the files import and use nothing from.
namespace LBNetProxyTrans
{
    internal static class NamespaceAnchor { }
}

namespace AppDataMapToRevit.MappingModel
{
    internal static class NamespaceAnchor { }
}

namespace AppDataMapToPDS
{
    internal static class NamespaceAnchor { }
}
