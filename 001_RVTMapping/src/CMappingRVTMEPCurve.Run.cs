using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using LBIM.DomainResource;
using LBIM.Product;

namespace RVTMapping
{
    partial class CMappingRVTMEPCurve
    {
        /// <summary>
        /// A run (pipe, duct, tray …) as its centreline (an open polyline, mm, heights from its floor's bottom) of the
        /// type and domain the mapper gives it, on the floor its lower end is on; then the fittings at its ends that
        /// IsRVTFittingValid accepts, as nodes. A run without a location curve is written by its body.
        /// </summary>
        public override unsafe bool RunMappingRVTElement(Element pElement)
        {
            ELBIMDomainType eDomain;
            ELBIMComponentType eType;
            SetMappedElement(pElement, &eDomain, &eType);
            LocationCurve pLocation = pElement.Location as LocationCurve;
            if (null == pLocation || null == pLocation.Curve)
            {
                return MappingRVTGeometry(eType, eDomain);
            }
            List<XYZ> listPoints = GetPathPoints(new[] { pLocation.Curve });
            sFloorInfo pFloor = null;
            if (!CLBIMDataManager.GetInstancePtr().GetFloor(listPoints.Min(pt => pt.Z), false, true, ref pFloor))
            {
                return false;
            }
            CLBIMComponentElement* pComponent = CLBIMDataManager.GetInstancePtr().CreateSComponent(eType, eDomain, pFloor.m_sID, pElement);
            AddPathProfile(pComponent, listPoints, pFloor.m_dBot);
            SetParameters(pComponent);
            MEPCurve pCurve = pElement as MEPCurve;
            if (null != pCurve)
            {
                foreach (Connector pEnd in pCurve.ConnectorManager.Connectors)
                {
                    foreach (Connector pRef in pEnd.AllRefs)
                    {
                        Element pFitting = pRef.Owner;
                        if (pFitting is FamilyInstance && !m_dictNormalFitting.ContainsKey(pFitting.UniqueId) && IsRVTFittingValid(pFitting))
                        {
                            MappingRVTNormalFitting(pFitting, eDomain);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A fitting that is no node (left after the runs): its body as a fitting component in the mapper's domain,
        /// recorded so that it is written once. False when it has no body or no floor.
        /// </summary>
        protected unsafe bool MappingRVTGeometryFitting(Element pElement)
        {
            ELBIMDomainType eDomain;
            ELBIMComponentType eType;
            SetMappedElement(pElement, &eDomain, &eType);
            if (!MappingRVTGeometry(ELBIMComponentType.LBIM_COMPONENT_MEP_FITTING, eDomain))
            {
                return false;
            }
            m_listGeometryFitting.Add(pElement.UniqueId);
            return true;
        }

        // 节点管件：自其位置点到各连接件的线段，并记其管件类型
        private unsafe void MappingRVTNormalFitting(Element pFitting, ELBIMDomainType eDomain)
        {
            m_pElement = pFitting;
            GetAllParameters(pFitting);
            XYZ ptOrigin = ((LocationPoint)pFitting.Location).Point;
            sFloorInfo pFloor = null;
            if (!CLBIMDataManager.GetInstancePtr().GetFloor(ptOrigin.Z, false, true, ref pFloor))
            {
                return;
            }
            CLBIMComponentElement* pComponent = CLBIMDataManager.GetInstancePtr().CreateSComponent(ELBIMComponentType.LBIM_COMPONENT_MEP_FITTING, eDomain, pFloor.m_sID, pFitting);
            MEPModel pMEPModel = ((FamilyInstance)pFitting).MEPModel;
            foreach (Connector pConnector in pMEPModel.ConnectorManager.Connectors)
            {
                AddPathProfile(pComponent, new[] { ptOrigin, pConnector.Origin }, pFloor.m_dBot);
            }
            MechanicalFitting pMechFitting = pMEPModel as MechanicalFitting;
            if (null != pMechFitting)
            {
                LBIMKernel.Writer.SetParameter(pComponent, "管件类型", pMechFitting.PartType.ToString());
            }
            SetParameters(pComponent);
            m_dictNormalFitting[pFitting.UniqueId] = (ulong)pComponent;
        }
    }
}
