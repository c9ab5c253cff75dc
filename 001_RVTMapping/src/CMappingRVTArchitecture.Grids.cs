using Autodesk.Revit.DB;
using LBIM.DomainResource;
using LBIM.Product;

namespace RVTMapping
{
    partial class CMappingRVTArchitecture
    {
        /// <summary>
        /// After the element's own component (pSComponent, on the floor whose bottom is dFlrBotElv): a curtain wall's
        /// grid, or the panels and mullions of a curtain system's or curtain roof's grids. False when the element
        /// is none of these. iIndex (0 from the only caller) is not read.
        /// </summary>
        protected unsafe bool MappingRVTArchitecture(double dFlrBotElv, CLBIMComponentElement* pSComponent, int iIndex)
        {
            return MappingRVTCurtainWall(dFlrBotElv, pSComponent)
                || MappingRVTCurtainSystem(dFlrBotElv, pSComponent)
                || MappingRVTCurtainRoof(dFlrBotElv, pSComponent);
        }

        /// <summary>
        /// Each panel and mullion of the grids, ticked for export and not exported before (IsExported records it, so
        /// the later pass over panels and mullions leaves it out), as a component of its own kind sitting in the host's
        /// component, on the floor its own bottom stands on (so dFlrBotElv is not needed). False when none is written.
        /// </summary>
        protected unsafe bool MappingRVTCutainGridSet(CurtainGridSet pCurtainGridSet, double dFlrBotElv, CLBIMComponentElement* pSComponent)
        {
            Element pHost = m_pElement;
            EARCType eHostType = m_eRVTType;
            EArcMaterial eHostMaterial = m_eMaterial;
            bool bMapped = false;
            foreach (CurtainGrid pGrid in pCurtainGridSet)
            {
                foreach (ElementId id in System.Linq.Enumerable.Concat(pGrid.GetPanelIds(), pGrid.GetMullionIds()))
                {
                    Element pPart = pHost.Document.GetElement(id);
                    if (null == pPart || null == pPart.Category || !IsArcElementExported(pPart) || CRVTDataManager.GetInstancePtr().IsExported(id.IntegerValue))
                    {
                        continue;
                    }
                    m_pElement = pPart;
                    GetAllParameters(pPart);
                    m_eMaterial = GetMaterial(pPart);
                    m_eRVTType = CCommonTools.GetRVTArcType((BuiltInCategory)pPart.Category.Id.IntegerValue);
                    sFloorInfo pPartFloor = null;
                    CLBIMComponentElement* pPartComponent = MappingRVTSolid(GetLBIMGeometryType(), ELBIMDomainType.ELDT_ArchitectureStructură, ref pPartFloor);
                    if (null != pPartComponent)
                    {
                        LBIMKernel.Writer.SetHost(pPartComponent, LBIMKernel.Writer.GetGuid(pSComponent));
                        bMapped = true;
                    }
                }
            }
            m_pElement = pHost;
            m_eRVTType = eHostType;
            m_eMaterial = eHostMaterial;
            GetAllParameters(pHost);
            return bMapped;
        }
    }
}
