using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using LBIM.DomainResource;
using LBIM.Product;

namespace RVTMapping
{
    partial class CMappingRVTRail
    {
        /// <summary>
        /// The railing as its path (an open polyline, mm, heights from its floor's bottom) swept up to its top rail's
        /// height, on the floor its lowest path point stands on. False when it has no path or no floor.
        /// </summary>
        protected unsafe bool MappingRVTRail()
        {
            List<XYZ> listPoints = GetPathPoints(((Railing)m_pElement).GetPath());
            if (listPoints.Count < 2)
            {
                return false;
            }
            sFloorInfo pFloor = null;
            if (!CLBIMDataManager.GetInstancePtr().GetFloor(listPoints.Min(pt => pt.Z), false, true, ref pFloor))
            {
                return false;
            }
            RailingType pType = (RailingType)GetElementType(m_pElement);
            CLBIMComponentElement* pComponent = CLBIMDataManager.GetInstancePtr().CreateSComponent(ELBIMComponentType.LBIM_COMPONENT_ARC_RAILING,
                ELBIMDomainType.ELDT_ArchitectureStructură, pFloor.m_sID, m_pElement);
            AddPathProfile(pComponent, listPoints, pFloor.m_dBot);
            LBIMKernel.Writer.SetExtrusion(pComponent, 0, 0, pType.TopRailHeight / FeetPerMM);
            SetParameters(pComponent);
            return true;
        }
    }
}
