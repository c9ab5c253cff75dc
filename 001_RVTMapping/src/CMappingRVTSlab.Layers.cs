using Autodesk.Revit.DB;
using LBIM.DomainResource;
using LBIM.Product;

namespace RVTMapping
{
    partial class CMappingRVTSlab
    {
        /// <summary>
        /// A slab (or roof) by the layers of its type: the core as the slab, its top-face outline from the core's
        /// bottom up by the core's thickness; the layers above the core as its floor finish (楼地面) and those below as
        /// its ceiling (天棚), each named by its material. False when the type has no layers or no core, or the
        /// slab no top face.
        /// </summary>
        protected unsafe bool MappingRVTSlab()
        {
            HostObjAttributes pType = GetElementType(m_pElement) as HostObjAttributes;
            m_pSlabLayerInfo = null == pType ? null : CRVTDataManager.GetInstancePtr().GetStructureLayerInfo(pType.GetCompoundStructure(), false);
            if (null == m_pSlabLayerInfo || m_pSlabLayerInfo.m_dCoreLayerTH < 0.0001)
            {
                return false;
            }
            PlanarFace pTop = GetTopFace(GetArcSolid(m_pElement));
            if (null == pTop)
            {
                return false;
            }
            double dCoreTop = pTop.Origin.Z - m_pSlabLayerInfo.m_dUpperEnvelopeMCTH * FeetPerMM;
            double dCoreBot = dCoreTop - m_pSlabLayerInfo.m_dCoreLayerTH * FeetPerMM;
            sFloorInfo pFloor = null;
            if (!CLBIMDataManager.GetInstancePtr().GetFloor(dCoreBot, false, true, ref pFloor))
            {
                return false;
            }
            CLBIMComponentElement* pComponent = CLBIMDataManager.GetInstancePtr().CreateSComponent(GetLBIMGeometryType(), ELBIMDomainType.ELDT_ArchitectureStructură, pFloor.m_sID, m_pElement);
            AddFaceProfile(pComponent, pTop, dCoreBot, pFloor.m_dBot);
            LBIMKernel.Writer.SetExtrusion(pComponent, 0, 0, m_pSlabLayerInfo.m_dCoreLayerTH);
            SetParameters(pComponent);
            if (m_pSlabLayerInfo.m_dUpperEnvelopeMCTH > 0.0001)
            {
                MappingRVTSlabToDeaoration(ELBIMComponentType.LBIM_COMPONENT_ARC_FLOORFINISH, dCoreTop,
                    string.IsNullOrEmpty(m_pSlabLayerInfo.m_strUpperMCName) ? "楼地面" : m_pSlabLayerInfo.m_strUpperMCName);
            }
            if (m_pSlabLayerInfo.m_dLowerEnvelopeMCTH > 0.0001)
            {
                MappingRVTSlabToDeaoration(ELBIMComponentType.LBIM_COMPONENT_ARC_CEILINGFINISH, dCoreBot - m_pSlabLayerInfo.m_dLowerEnvelopeMCTH * FeetPerMM,
                    string.IsNullOrEmpty(m_pSlabLayerInfo.m_strLowerMCName) ? "天棚" : m_pSlabLayerInfo.m_strLowerMCName);
            }
            return true;
        }

        /// <summary>钢结构材质：a structural material named steel (and not concrete, as in 钢筋混凝土) makes the slab a steel one.</summary>
        protected void UpdateSteelStructureMaterial()
        {
            string strName = "";
            if (!GetStructuralMaterialName(m_pElement, ref strName))
            {
                return;
            }
            strName = strName.ToLower();
            bool bConcrete = -1 != strName.IndexOf("混凝土") || -1 != strName.IndexOf("砼") || -1 != strName.IndexOf("concrete");
            if (!bConcrete && (-1 != strName.IndexOf("钢") || -1 != strName.IndexOf("steel")))
            {
                m_eMaterial = EArcMaterial.enumERVTMaterialType_Steel_Gen;
            }
        }
    }

    partial class CMappingRVTSlabDecoration
    {
        /// <summary>
        /// A finish of the slab as a surface: the slab's top-face outline at dBotElevation, of eCompType, named
        /// strCompName, sitting in the slab, on the floor of that elevation. False when the slab has no top face
        /// or the elevation no floor.
        /// </summary>
        public unsafe bool MappingRVTSlabToDecoration(ELBIMComponentType eCompType, double dBotElevation, string strCompName, Element pElement)
        {
            m_pElement = pElement;
            PlanarFace pTop = GetTopFace(GetArcSolid(pElement));
            sFloorInfo pFloor = null;
            if (null == pTop || !CLBIMDataManager.GetInstancePtr().GetFloor(dBotElevation, false, true, ref pFloor))
            {
                return false;
            }
            CLBIMComponentElement* pComponent = CLBIMDataManager.GetInstancePtr().CreateSComponent(eCompType, ELBIMDomainType.ELDT_ArchitectureStructură,
                pFloor.m_sID, pElement, pElement.UniqueId + "-" + (int)eCompType);
            AddFaceProfile(pComponent, pTop, dBotElevation, pFloor.m_dBot);
            LBIMKernel.Writer.SetParameter(pComponent, "名称", strCompName);
            LBIMKernel.Writer.SetHost(pComponent, pElement.UniqueId);
            return true;
        }
    }
}
