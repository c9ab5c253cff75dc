using LBIM.Product;
using NativeLayouts;
using RVTMappingPDS;

/// <summary>
/// Holds a raw native pointer; nothing here frees it.
/// </summary>
public unsafe class CLRCLBIMComponentElement
{
    public CLBIMComponentElement* m_pComponentElement;

}
