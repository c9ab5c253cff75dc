using Autodesk.Revit.DB;

namespace RVTMapping
{
    partial class CMappingRVTFoundation
    {
        /// <summary>A foundation slab (a floor of the foundation category) goes to the slab mapping; any other foundation is written by its body.</summary>
        public override bool RunMappingRVTElement(Element pElement)
        {
            m_pElement = pElement;
            IsRVTElementExport();
            if (m_bIsFoundationSlab && pElement is Floor)
            {
                return m_pFoundationSlab.RunMappingRVTElement(pElement);
            }
            return base.RunMappingRVTElement(pElement);
        }
    }
}
