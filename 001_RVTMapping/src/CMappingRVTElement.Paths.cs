/*
 * Turns Revit geometry into component profiles. A solid is taken at the export's architectural
 * detail level and its highest or lowest flat face is found. Face loops or point paths are then
 * written as polylines in millimetres, with heights measured from the floor's bottom.
 * GetPathPoints turns curves into the point list that AddPathProfile writes, and SetParameters
 * copies the parameters kept by the last GetAllParameters call.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using LBIM.GeometryPrimitiveResource;
using LBIM.Product;

namespace RVTMapping
{
    // 轮廓与路径：面、路径写入构件（毫米，高度自楼层底起）
    partial class CMappingRVTElement
    {
        /// <summary>
        /// Feet in one millimetre, so dividing a length in feet by it gives millimetres: 1 ft /
        /// 0.0032808… = 304.8 mm.
        /// </summary>
        protected const double FeetPerMM = 0.0032808398950131;

        /// <summary>The element's body at the export's architectural detail level.</summary>
        protected Solid GetArcSolid(Element pElement)
        {
            Options opt = new Options();
            // The 0–1 fineness goes through GetDetailLevel, so 0.5 gives Medium.
            opt.DetailLevel = GetDetailLevel(CRVTDataManager.GetInstancePtr().GetARCDetialLevel());
            // Both false: the instance's own geometry in model coordinates, not the family's
            // original geometry.
            return GetElementSolid(pElement, opt, false, false);
        }

        /// <summary>The highest upward planar face of the solid, else null.</summary>
        protected static PlanarFace GetTopFace(Solid pSolid)
        {
            PlanarFace pTop = null;
            if (null != pSolid)
            {
                foreach (Face pFace in pSolid.Faces)
                {
                    PlanarFace pPlanar = pFace as PlanarFace;
                    // The 0.9999 bound allows for rounding in the normal; on a tie in height, the
                    // first face found is kept.
                    if (null != pPlanar && pPlanar.FaceNormal.Z > 0.9999 && (null == pTop || pPlanar.Origin.Z > pTop.Origin.Z))
                    {
                        pTop = pPlanar;
                    }
                }
            }
            return pTop;
        }

        /// <summary>The lowest downward planar face of the solid, else null.</summary>
        protected static PlanarFace GetBottomFace(Solid pSolid)
        {
            PlanarFace pBottom = null;
            foreach (Face pFace in pSolid.Faces)
            {
                PlanarFace pPlanar = pFace as PlanarFace;
                if (null != pPlanar && pPlanar.FaceNormal.Z < -0.9999 && (null == pBottom || pPlanar.Origin.Z < pBottom.Origin.Z))
                {
                    pBottom = pPlanar;
                }
            }
            return pBottom;
        }

        /// <summary>Each loop of the face, in plan, as a closed profile of the component at elevation dZ (feet).</summary>
        protected static unsafe void AddFaceProfile(CLBIMComponentElement* pComponent, Face pFace, double dZ, double dFlrBot)
        {
            foreach (EdgeArray pLoop in pFace.EdgeLoops)
            {
                CLBIMPolyline* pPolyline = CDllImportClass.CreatePolyline(CDllImportClass.CreateCurveBuilder());
                foreach (Edge pEdge in pLoop)
                {
                    XYZ pt = pEdge.AsCurve().GetEndPoint(0);
                    // Every vertex gets dZ, not its own height, so the loop is laid flat at dZ: dZ
                    // 11 ft over a floor bottom of 10 ft gives 304.8 mm.
                    CDllImportClass.AddPolylineVertex(pPolyline, pt.X / FeetPerMM, pt.Y / FeetPerMM, (dZ - dFlrBot) / FeetPerMM, GetBulge(pEdge.AsCurve()));
                }
                LBIMKernel.Writer.AddProfile(pComponent, pPolyline);
                LBIMKernel.Writer.FreePolyline(pPolyline);
            }
        }

        /// <summary>The points (feet) as one open path of the component.</summary>
        protected static unsafe void AddPathProfile(CLBIMComponentElement* pComponent, IList<XYZ> listPoints, double dFlrBot)
        {
            CLBIMPolyline* pPolyline = CDllImportClass.CreatePolyline(CDllImportClass.CreateCurveBuilder());
            foreach (XYZ pt in listPoints)
            {
                // A bulge of 0 makes each segment straight.
                CDllImportClass.AddPolylineVertex(pPolyline, pt.X / FeetPerMM, pt.Y / FeetPerMM, (pt.Z - dFlrBot) / FeetPerMM, 0);
            }
            LBIMKernel.Writer.AddProfile(pComponent, pPolyline);
            LBIMKernel.Writer.FreePolyline(pPolyline);
        }

        /// <summary>The curves joined end to end as points (arcs by their tessellation).</summary>
        protected static List<XYZ> GetPathPoints(IList<Curve> listCurves)
        {
            List<XYZ> listPoints = new List<XYZ>();
            foreach (Curve pCurve in listCurves)
            {
                IList<XYZ> listCurvePoints = pCurve.Tessellate();
                // After the first curve, each curve's first point is skipped because it repeats
                // the previous curve's end: [A,B] and [B,C] give [A,B,C].
                for (int i = 0 == listPoints.Count ? 0 : 1; i < listCurvePoints.Count; i++)
                {
                    listPoints.Add(listCurvePoints[i]);
                }
            }
            return listPoints;
        }

        protected unsafe void SetParameters(CLBIMComponentElement* pComponent)
        {
            // The values come from the last GetAllParameters call, so that call must be made for
            // this element first.
            foreach (KeyValuePair<string, string> pair in m_dictParameters)
            {
                LBIMKernel.Writer.SetParameter(pComponent, pair.Key, pair.Value);
            }
        }
    }
}
