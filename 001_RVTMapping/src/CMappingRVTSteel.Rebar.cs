using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using LBIM.GeometryPrimitiveResource;

namespace RVTMapping
{
    partial class CMappingRVTSteel
    {
        /// <summary>单构件-等间距：one bar's shape, repeated NumberOfBarPositions times MaxSpacing apart.</summary>
        private bool MappingUniformRebar(Rebar pRebar)
        {
            return MappingRebarSet(pRebar, pRebar.NumberOfBarPositions, pRebar.MaxSpacing, false);
        }

        /// <summary>单构件-不等间距或自由形状：each bar's own shape.</summary>
        private bool MappingVaryingLengthRebar(Rebar pRebar)
        {
            return MappingRebarSet(pRebar, pRebar.NumberOfBarPositions, 0, true);
        }

        /// <summary>区域/路径钢筋中的钢筋：as a uniform set.</summary>
        private bool MappingRVTRebarInSystem(RebarInSystem pRebarSys)
        {
            return MappingRebarSet(pRebarSys, pRebarSys.NumberOfBarPositions, pRebarSys.MaxSpacing, false);
        }

        /// <summary>
        /// Writes the set into its host component: its frame (CreateLocalCoordinateTransform; origin in mm from the
        /// floor's bottom), the bar shapes in that frame (bar 0's, or each bar's when bEachBar), the number of bars,
        /// their spacing (mm), the grade of its bar type's name (GetLevelByRebarBarType) and the bar diameter (mm).
        /// False without a host or a shape.
        /// </summary>
        private unsafe bool MappingRebarSet(Element pElement, int iCount, double dSpacing, bool bEachBar)
        {
            Transform pTrans = CreateLocalCoordinateTransform(pElement);
            if (null == m_pHostSComp || null == pTrans)
            {
                return false;
            }
            List<ulong> listShapes = new List<ulong>();
            for (int i = 0; i < (bEachBar ? iCount : 1); i++)
            {
                CLBIMPolyline* pShape = null;
                bool bShape = bEachBar
                    ? TransToLBIMPolyLine(TransToLocCoordCurves(((Rebar)pElement).GetCenterlineCurves(false, false, false, MultiplanarOption.IncludeOnlyPlanarCurves, i), pTrans.Inverse), &pShape)
                    : CreateRebarLBIMPolyLine(pElement, &pShape);
                if (bShape)
                {
                    listShapes.Add((ulong)pShape);
                }
            }
            if (0 == listShapes.Count)
            {
                return false;
            }
            RebarBarType pBarType = pElement.Document.GetElement(pElement.GetTypeId()) as RebarBarType;
            string strLevel = null;
            foreach (string strPart in (null == pBarType ? "" : pBarType.Name).Split(' '))
            {
                strLevel = strLevel ?? GetLevelByRebarBarType(strPart);
            }
            CLBIMPolyline*[] arrShapes = new CLBIMPolyline*[listShapes.Count];
            for (int i = 0; i < arrShapes.Length; i++)
            {
                arrShapes[i] = (CLBIMPolyline*)listShapes[i];
            }
            XYZ ptOrigin = pTrans.Origin;
            LBIMKernel.Writer.AddRebar(m_pHostSComp, pElement.UniqueId, arrShapes,
                new[] { ptOrigin.X / FeetPerMM, ptOrigin.Y / FeetPerMM, (ptOrigin.Z - m_dFloorBot) / FeetPerMM },
                new[] { ToArray(pTrans.BasisX), ToArray(pTrans.BasisY), ToArray(pTrans.BasisZ) },
                iCount, dSpacing / FeetPerMM, strLevel, null == pBarType ? 0 : pBarType.BarDiameter / FeetPerMM);
            foreach (ulong pShape in listShapes)
            {
                LBIMKernel.Writer.FreePolyline((CLBIMPolyline*)pShape);
            }
            return true;
        }

        private static double[] ToArray(XYZ v)
        {
            return new[] { v.X, v.Y, v.Z };
        }
    }
}
