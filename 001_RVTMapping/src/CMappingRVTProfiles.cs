/*
 * Frees native polylines that the column and foundation mappers keep as ulong addresses, gives the
 * foundation mapper its slab helper, and turns Revit curves into one native polyline for steel
 * mapping. The caller owns a polyline made here and frees it with FreePolyline, as MappingRebarSet
 * does.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using LBIM.GeometryPrimitiveResource;

namespace RVTMapping
{
    partial class CMappingRVTColumn
    {
        // 柱截面：frees the kept profiles.
        private unsafe void ReleaseUnmanaged()
        {
            foreach (ulong pProfile in m_dictColumnProfile.Values)
            {
                // Addresses are kept as ulong, so each is cast back to the native pointer before
                // it is freed.
                LBIMKernel.Writer.FreePolyline((CLBIMPolyline*)pProfile);
            }
            m_dictColumnProfile.Clear();
        }
    }

    partial class CMappingRVTFoundation
    {
        // 基础板由板的映射完成
        public CMappingRVTFoundation()
        {
            m_pFoundationSlab = new CMappingRVTSlab();
        }

        // 草图：frees the kept column profiles.
        private unsafe void FreeAllSketchList()
        {
            foreach (ulong pProfile in m_dictColumnProfile.Values)
            {
                LBIMKernel.Writer.FreePolyline((CLBIMPolyline*)pProfile);
            }
        }
    }

    partial class CMappingRVTSteel
    {
        /// <summary>The curves, joined end to end, as one polyline in mm (arcs by their tessellation).</summary>
        private unsafe bool TransToLBIMPolyLine(IList<Curve> pCurves, CLBIMPolyline** pLBIMPolyLine)
        {
            if (null == pCurves || 0 == pCurves.Count)
            {
                return false;
            }
            *pLBIMPolyLine = CDllImportClass.CreatePolyline(CDllImportClass.CreateCurveBuilder());
            foreach (XYZ pt in GetPathPoints(pCurves))
            {
                // A bulge of zero makes each segment straight, so an arc comes through only as the
                // points GetPathPoints gives for it.
                CDllImportClass.AddPolylineVertex(*pLBIMPolyLine, pt.X / FeetPerMM, pt.Y / FeetPerMM, pt.Z / FeetPerMM, 0);
            }
            return true;
        }
    }
}
