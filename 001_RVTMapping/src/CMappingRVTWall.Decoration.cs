using System.Collections.Generic;
using System.Globalization;
using Autodesk.Revit.DB;
using LBIM.DomainResource;
using LBIM.GeometryPrimitiveResource;
using LBIM.Product;

namespace RVTMapping
{
    partial class CMappingRVTWall
    {
        /// <summary>
        /// The wall as the architectural mapping writes it; then, for a wall on a location curve whose type has layers,
        /// its insulation and finishes (MappingRVTWallSurface) from its bottom to its top on the floor of its bottom.
        /// </summary>
        public override bool RunMappingRVTElement(Element pElement)
        {
            bool bMapped = base.RunMappingRVTElement(pElement);
            Wall pWall = pElement as Wall;
            LocationCurve pLocation = null == pWall ? null : pWall.Location as LocationCurve;
            if (!bMapped || m_pElement != pElement || null == pLocation || null == pWall.WallType)
            {
                return bMapped;
            }
            m_sRvtWallLayerInfo = CRVTDataManager.GetInstancePtr().GetStructureLayerInfo(pWall.WallType.GetCompoundStructure(), pWall.Flipped);
            Solid pSolid = GetArcSolid(pWall);
            PlanarFace pTop = GetTopFace(pSolid);
            sFloorInfo pFloor = null;
            if (null == m_sRvtWallLayerInfo || null == pTop)
            {
                return true;
            }
            PlanarFace pBottom = GetBottomFace(pSolid);
            double dBot = null != pBottom && pBottom.Origin.Z < pTop.Origin.Z ? pBottom.Origin.Z : pTop.Origin.Z;
            if (CLBIMDataManager.GetInstancePtr().GetFloor(dBot, false, true, ref pFloor))
            {
                m_cMappingWallDecoration.SetRVTWall(pWall);
                m_cMappingWallDecoration.SetWallLayerInfo(m_sRvtWallLayerInfo);
                m_cMappingWallDecoration.MappingRVTWallSurface(pTop.Origin.Z, dBot, pFloor, pLocation.Curve);
            }
            return true;
        }

        /// <summary>
        /// A wall on a location curve: that curve as its path at the bottom of its body (mm, heights from dFlrBot, an arc
        /// as a bulge) swept up by vExtrusion, and its type's width as its template's 厚度 (mm); any other by its body.
        /// </summary>
        protected override unsafe void AddRVTGeometry(CLBIMComponentElement* pComponent, Solid pSolid, PlanarFace pFace, XYZ vExtrusion, double dFlrBot)
        {
            Wall pWall = m_pElement as Wall;
            LocationCurve pLocation = null == pWall ? null : pWall.Location as LocationCurve;
            if (null == pLocation || null == pWall.WallType)
            {
                base.AddRVTGeometry(pComponent, pSolid, pFace, vExtrusion, dFlrBot);
                return;
            }
            Curve pCurve = pLocation.Curve;
            CLBIMPolyline* pPolyline = CDllImportClass.CreatePolyline(CDllImportClass.CreateCurveBuilder());
            for (int i = 0; i < 2; i++)
            {
                XYZ pt = pCurve.GetEndPoint(i);
                CDllImportClass.AddPolylineVertex(pPolyline, pt.X / FeetPerMM, pt.Y / FeetPerMM, (pFace.Origin.Z - dFlrBot) / FeetPerMM, 0 == i ? GetBulge(pCurve) : 0);
            }
            LBIMKernel.Writer.AddProfile(pComponent, pPolyline);
            LBIMKernel.Writer.FreePolyline(pPolyline);
            LBIMKernel.Writer.SetExtrusion(pComponent, 0, 0, vExtrusion.Z / FeetPerMM);
            LBIMKernel.Writer.SetTemplateParameter(CLBIMDataManager.GetInstancePtr().GetRENLEVOModelPtr(), pComponent, "厚度",
                (pWall.WallType.Width / FeetPerMM).ToString(CultureInfo.InvariantCulture));
        }
    }

    partial class CMappingRVTWallDecoration
    {
        /// <summary>A finish (墙面) of the wall: its face along the wall curve moved by dOffset (feet), a surface.</summary>
        protected unsafe bool MappingRVTWallFinishByBase(double dOffset, string strName, sWallFinishInfo pFinishInfo, Curve pWallCurve)
        {
            CLBIMComponentElement* pComponent = MappingRVTWallLayer(ELBIMComponentType.LBIM_COMPONENT_ARC_WALLFINISH, dOffset, strName,
                pFinishInfo.m_strFloorId, pFinishInfo.m_dBotHeight, pFinishInfo.m_dTopHeight, pWallCurve);
            if (null != pComponent)
            {
                LBIMKernel.Writer.SetParameter(pComponent, "内外", pFinishInfo.m_bIsExternal ? "外" : "内");
            }
            return null != pComponent;
        }

        /// <summary>An insulation layer (保温) of the wall: its face along the wall curve moved by dOffset (feet), with its thickness (mm).</summary>
        protected unsafe bool MappingRVTWallInsulationByBase(double dOffset, string strName, sWallInsulationInfo pInsulationInfo, Curve pWallCurve)
        {
            CLBIMComponentElement* pComponent = MappingRVTWallLayer(ELBIMComponentType.LBIM_COMPONENT_ARC_WALLINSULATION, dOffset, strName,
                pInsulationInfo.m_strFloorId, pInsulationInfo.m_dBotHeight, pInsulationInfo.m_dTopHeight, pWallCurve);
            if (null != pComponent)
            {
                LBIMKernel.Writer.SetParameter(pComponent, "厚度", pInsulationInfo.m_dThickness.ToString());
            }
            return null != pComponent;
        }

        /// <summary>
        /// The wall curve moved in plan by dOffset to the right of its direction (the exterior side lies at negative
        /// offsets), as an open path at dBot swept up to dTop (elevations in feet), named strName, sitting in the wall.
        /// </summary>
        private unsafe CLBIMComponentElement* MappingRVTWallLayer(ELBIMComponentType eType, double dOffset, string strName, string strFloorId, double dBot, double dTop, Curve pWallCurve)
        {
            sFloorInfo pFloor = null;
            if (!CLBIMDataManager.GetInstancePtr().GetFloorById(strFloorId, ref pFloor))
            {
                return null;
            }
            IList<XYZ> listCurve = pWallCurve.Tessellate();
            List<XYZ> listPoints = new List<XYZ>();
            for (int i = 0; i < listCurve.Count; i++)
            {
                XYZ vDir = i + 1 < listCurve.Count ? listCurve[i + 1] - listCurve[i] : listCurve[i] - listCurve[i - 1];
                XYZ vSide = new XYZ(vDir.Y, -vDir.X, 0).Normalize();
                listPoints.Add(new XYZ(listCurve[i].X + vSide.X * dOffset, listCurve[i].Y + vSide.Y * dOffset, dBot));
            }
            CLBIMComponentElement* pComponent = CLBIMDataManager.GetInstancePtr().CreateSComponent(eType, ELBIMDomainType.ELDT_ArchitectureStructură,
                strFloorId, m_pElement, m_pElement.UniqueId + "-" + (int)eType + "-" + dOffset.ToString("F4"));
            AddPathProfile(pComponent, listPoints, pFloor.m_dBot);
            LBIMKernel.Writer.SetExtrusion(pComponent, 0, 0, (dTop - dBot) / FeetPerMM);
            LBIMKernel.Writer.SetParameter(pComponent, "名称", strName);
            LBIMKernel.Writer.SetHost(pComponent, m_pElement.UniqueId);
            return pComponent;
        }
    }
}
