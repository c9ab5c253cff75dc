using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using LBIM.DomainResource;
using LBIM.GeometryPrimitiveResource;
using LBIM.Product;

namespace RVTMapping
{
    /// <summary>
    /// Base of every mapper: keeps the element being mapped and its parameters, and writes an element as one
    /// component (its solid's bottom face swept up to its top) on the floor its bottom stands on.
    /// </summary>
    partial class CMappingRVTElement : IDisposable
    {
        protected Element m_pElement;
        // 专业 → (构件类型 → 分类路径)
        protected Dictionary<int, Dictionary<int, string>> m_dictMEPDomainTypeMatch;
        // 当前构件的参数：名称 → 值
        protected readonly Dictionary<string, string> m_dictParameters = new Dictionary<string, string>();

        public CMappingRVTElement()
        {
            m_pElement = null;
            m_dictMEPDomainTypeMatch = new Dictionary<int, Dictionary<int, string>>();
            InitMEPDoaminTypeMatchData();
        }

        /// <summary>Maps one element as a node: the type and domain the mapper gives it, then its geometry.</summary>
        public virtual unsafe bool RunMappingRVTElement(Element pElement)
        {
            ELBIMDomainType eDomain;
            ELBIMComponentType eType;
            SetMappedElement(pElement, &eDomain, &eType);
            return MappingRVTGeometry(eType, eDomain);
        }

        /// <summary>
        /// Takes pElement as the element being mapped, with its parameters, and gives the domain and type the mapper's
        /// GetLBIMNodeType sets (MEP and unknown where it sets none).
        /// </summary>
        protected unsafe void SetMappedElement(Element pElement, ELBIMDomainType* eDomain, ELBIMComponentType* eType)
        {
            m_pElement = pElement;
            GetAllParameters(pElement);
            *eDomain = ELBIMDomainType.ELDT_MechanicalElectricalPlumbing;
            *eType = ELBIMComponentType.LBIM_COMPONENT_UNKNOWN;
            GetLBIMNodeType(eDomain, eType);
        }

        /// <summary>How many elements are mapped between two saves.</summary>
        public virtual int GetSaveNumber()
        {
            return 100;
        }

        /// <summary>After the last element of a category: the components are saved.</summary>
        public virtual void EndMappingRVTElement()
        {
            CLBIMDataManager.GetInstancePtr().SaveSComponent();
        }

        protected virtual void InitMEPDoaminTypeMatchData()
        {
        }

        protected virtual unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, ELBIMComponentType* eType)
        {
        }

        public void FreeMappingRVTElement()
        {
            m_pElement = null;
            m_dictParameters.Clear();
        }

        /// <summary>Keeps the element's own and its type's parameters (the element's win) as text.</summary>
        protected void GetAllParameters(Element pElement)
        {
            m_dictParameters.Clear();
            if (null == pElement)
            {
                return;
            }
            Element pType = GetElementType(pElement);
            foreach (Element pOwner in new[] { pType, pElement })
            {
                if (null == pOwner)
                {
                    continue;
                }
                foreach (Parameter pParam in pOwner.Parameters)
                {
                    string strValue = null;
                    if (CCommonTools.GetParaValue(pParam, ref strValue))
                    {
                        m_dictParameters[pParam.Definition.Name] = strValue;
                    }
                }
            }
        }

        protected internal static Element GetElementType(Element pElement)
        {
            ElementId typeId = pElement.GetTypeId();
            if (null == typeId || ElementId.InvalidElementId == typeId)
            {
                return null;
            }
            return pElement.Document.GetElement(typeId);
        }

        /// <summary>The name of the structural material of the element, else of its type; false when there is none.</summary>
        protected internal static bool GetStructuralMaterialName(Element pElement, ref string strName)
        {
            foreach (Element pOwner in new[] { pElement, GetElementType(pElement) })
            {
                Parameter pParam = null == pOwner ? null : pOwner.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);
                Element pMaterial = null == pParam ? null : pElement.Document.GetElement(pParam.AsElementId());
                if (null != pMaterial)
                {
                    strName = pMaterial.Name;
                    return true;
                }
            }
            return false;
        }

        /// <summary>True when the export settings tick the element's type with its structural material.</summary>
        protected bool IsArcElementExported(Element pElement)
        {
            string strMatName = "";
            GetStructuralMaterialName(pElement, ref strMatName);
            return CRVTDataManager.GetInstancePtr().CanARCExportEx(pElement.GetTypeId().IntegerValue, strMatName);
        }

        /// <summary>The detail level a 0–1 fineness asks for: below 1/3 coarse, below 2/3 medium, else fine.</summary>
        public static ViewDetailLevel GetDetailLevel(double dDetail)
        {
            if (dDetail < 1.0 / 3)
            {
                return ViewDetailLevel.Coarse;
            }
            return dDetail < 2.0 / 3 ? ViewDetailLevel.Medium : ViewDetailLevel.Fine;
        }

        /// <summary>The first solid with more than two faces, from the family's own geometry when bIsOrigin.</summary>
        protected Solid GetElementSolid(Element pElement, Options opt, bool bIsOrigin, bool bIsSymbolFirst)
        {
            FamilyInstance pInstance = pElement as FamilyInstance;
            GeometryElement pGeometry = null;
            if (null != pInstance && bIsOrigin)
            {
                pGeometry = pInstance.GetOriginalGeometry(opt);
                if (null == pGeometry && bIsSymbolFirst && null != pInstance.Symbol)
                {
                    pGeometry = pInstance.Symbol.get_Geometry(opt);
                }
            }
            else
            {
                pGeometry = pElement.get_Geometry(opt);
            }
            if (null == pGeometry)
            {
                return null;
            }
            foreach (GeometryObject pObject in pGeometry)
            {
                GeometryInstance pGeoInstance = pObject as GeometryInstance;
                IEnumerable<GeometryObject> listObjects = null == pGeoInstance ? new[] { pObject } : (IEnumerable<GeometryObject>)pGeoInstance.GetInstanceGeometry();
                foreach (GeometryObject pItem in listObjects ?? new GeometryObject[0])
                {
                    Solid pSolid = pItem as Solid;
                    if (null != pSolid && null != pSolid.Faces && pSolid.Faces.Size > 2)
                    {
                        return pSolid;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Writes m_pElement as a component of eType: the loops of its solid's lowest downward face (mm, heights
        /// from the floor's bottom, arcs as bulges) swept up to the solid's top (a wall and a beam: AddRVTGeometry),
        /// on the floor its bottom stands on, with its parameters. False when it has no such solid or no floor.
        /// </summary>
        protected unsafe bool MappingRVTGeometry(ELBIMComponentType eType, ELBIMDomainType eDomain)
        {
            sFloorInfo pFloor = null;
            return null != MappingRVTSolid(eType, eDomain, ref pFloor);
        }

        /// <summary>MappingRVTGeometry's component (null when none is written) and the floor it is on.</summary>
        protected unsafe CLBIMComponentElement* MappingRVTSolid(ELBIMComponentType eType, ELBIMDomainType eDomain, ref sFloorInfo pFloor)
        {
            bool bArc = ELBIMDomainType.ELDT_ArchitectureStructură == eDomain;
            Options opt = new Options();
            opt.DetailLevel = GetDetailLevel(bArc ? CRVTDataManager.GetInstancePtr().GetARCDetialLevel() : CRVTDataManager.GetInstancePtr().GetMEPDetialLevel());
            Solid pSolid = GetElementSolid(m_pElement, opt, false, false);
            if (null == pSolid)
            {
                return null;
            }
            PlanarFace pBottom = GetBottomFace(pSolid);
            if (null == pBottom)
            {
                return null;
            }
            double dTop = double.MinValue;
            foreach (Face pFace in pSolid.Faces)
            {
                foreach (EdgeArray pLoop in pFace.EdgeLoops)
                {
                    foreach (Edge pEdge in pLoop)
                    {
                        dTop = Math.Max(dTop, Math.Max(pEdge.AsCurve().GetEndPoint(0).Z, pEdge.AsCurve().GetEndPoint(1).Z));
                    }
                }
            }
            double dBottom = pBottom.Origin.Z;
            pFloor = null;
            CLBIMDataManager pDataMgr = CLBIMDataManager.GetInstancePtr();
            if (!pDataMgr.GetFloor(dBottom, false, true, ref pFloor))
            {
                return null;
            }
            CLBIMComponentElement* pComponent = pDataMgr.CreateSComponent(eType, eDomain, pFloor.m_sID, m_pElement);
            AddRVTGeometry(pComponent, pSolid, pBottom, new XYZ(0, 0, dTop - dBottom), pFloor.m_dBot);
            SetParameters(pComponent);
            return pComponent;
        }

        /// <summary>
        /// The component's body: each loop of pFace as a closed profile (mm, each vertex at its height from dFlrBot, arcs
        /// as bulges) swept along vExtrusion (feet). The wall and beam mappers write their own forms.
        /// </summary>
        protected virtual unsafe void AddRVTGeometry(CLBIMComponentElement* pComponent, Solid pSolid, PlanarFace pFace, XYZ vExtrusion, double dFlrBot)
        {
            foreach (EdgeArray pLoop in pFace.EdgeLoops)
            {
                CLBIMPolyline* pPolyline = CDllImportClass.CreatePolyline(CDllImportClass.CreateCurveBuilder());
                foreach (Edge pEdge in pLoop)
                {
                    Curve pCurve = pEdge.AsCurve();
                    XYZ ptStart = pCurve.GetEndPoint(0);
                    CDllImportClass.AddPolylineVertex(pPolyline, ptStart.X / FeetPerMM, ptStart.Y / FeetPerMM, (ptStart.Z - dFlrBot) / FeetPerMM, GetBulge(pCurve));
                }
                LBIMKernel.Writer.AddProfile(pComponent, pPolyline);
                LBIMKernel.Writer.FreePolyline(pPolyline);
            }
            LBIMKernel.Writer.SetExtrusion(pComponent, vExtrusion.X / FeetPerMM, vExtrusion.Y / FeetPerMM, vExtrusion.Z / FeetPerMM);
        }

        // The bulge of a segment seen from above: tan(θ/4), positive when the arc turns anticlockwise; 0 for a line.
        protected static double GetBulge(Curve pCurve)
        {
            Arc pArc = pCurve as Arc;
            if (null == pArc)
            {
                return 0;
            }
            double dTheta = pArc.Length / pArc.Radius;
            return (pArc.Normal.Z > 0 ? 1 : -1) * Math.Tan(dTheta / 4);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            FreeMappingRVTElement();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    partial class CMappingRVTArchitecture
    {
        /// <summary>The element as one component of the mapper's geometry type.</summary>
        protected bool MappingRVTGeometry()
        {
            return MappingRVTGeometry(GetLBIMGeometryType());
        }

        /// <summary>The element as one component; a curtain wall, system or roof with its grids (MappingRVTArchitecture).</summary>
        protected unsafe bool MappingRVTGeometry(ELBIMComponentType eType)
        {
            sFloorInfo pFloor = null;
            CLBIMComponentElement* pSComponent = MappingRVTSolid(eType, ELBIMDomainType.ELDT_ArchitectureStructură, ref pFloor);
            if (null == pSComponent)
            {
                return false;
            }
            MappingRVTArchitecture(pFloor.m_dBot, pSComponent);
            return true;
        }
    }

    /// <summary>Grids: each grid line's name and ends (mm) go to the project.</summary>
    class CMappingRVTGrid : CMappingRVTElement
    {
        public override unsafe bool RunMappingRVTElement(Element pElement)
        {
            Grid pGrid = pElement as Grid;
            if (null == pGrid || null == pGrid.Curve)
            {
                return false;
            }
            XYZ ptStart = pGrid.Curve.GetEndPoint(0), ptEnd = pGrid.Curve.GetEndPoint(1);
            LBIMKernel.Writer.AddGrid(CLBIMDataManager.GetInstancePtr().GetRENLEVOModelPtr(), pGrid.Name,
                ptStart.X / FeetPerMM, ptStart.Y / FeetPerMM, ptEnd.X / FeetPerMM, ptEnd.Y / FeetPerMM);
            return true;
        }
    }
}
