/*
 * Converts Revit Line and Curve geometry into CLBIMPolyline objects through CDllImportClass, and
 * offers 3D distance and equality checks on CLBIMPosition pointers. Each converter creates a new
 * polyline from a fresh curve builder, writes it to the caller's out pointer and appends one
 * vertex per point. Every coordinate is divided by 0.0032808398950131, so a value of 1.0 becomes
 * about 304.8. With no offset XYZ the third vertex value is written as 0; otherwise the scaled
 * point is shifted by the offset.
 */
using System;
using Autodesk.Revit.DB;
using LBIM.GeometryPrimitiveResource;

namespace RVTMapping {
    class CGeoSpaceTools : IDisposable
    {
        private CGeoSpaceTools()
        {
        }

        /// <summary>
        /// Full distance over all three components.
        /// </summary>
        public unsafe static double GetPtDist(CLBIMPosition* pt1, CLBIMPosition* pt2)
        {
            double dx= CDllImportClass.GetPositionZComponent(pt1) - CDllImportClass.GetPositionZComponent(pt2);
            double dy= CDllImportClass.GetPositionYComponent(pt1) - CDllImportClass.GetPositionYComponent(pt2);
            double dz= CDllImportClass.GetPositionXComponent(pt1) - CDllImportClass.GetPositionXComponent(pt2);

            return Math.Sqrt(dy * dy + dx * dx + dz * dz);
        }
         
        /// <summary>
        /// Every one of the three component differences must be under 0.0001.
        /// </summary>
        public unsafe static bool IsPtEqual(CLBIMPosition* pt1, CLBIMPosition* pt2)
        {
            if (Math.Abs(CDllImportClass.GetPositionZComponent(pt1) - CDllImportClass.GetPositionZComponent(pt2)) < 0.0001
                && Math.Abs(CDllImportClass.GetPositionYComponent(pt1) - CDllImportClass.GetPositionYComponent(pt2)) < 0.0001
                && Math.Abs(CDllImportClass.GetPositionXComponent(pt1) - CDllImportClass.GetPositionXComponent(pt2)) < 0.0001)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns false on a null line or a null endpoint. *pLBIMPolyLine is assigned only after
        /// both endpoints pass, so on false it keeps whatever the caller set. A true result has
        /// exactly two vertices.
        /// </summary>
        public unsafe static bool TransRVTLine(Line pLine, XYZ pTransf, CLBIMPolyline** pLBIMPolyLine)
        {
            if (null == pLine)
            {
                return false;
            }
            XYZ endPoint = pLine.GetEndPoint(0);
            XYZ endPoint2 = pLine.GetEndPoint(1);


            if (null != endPoint && null != endPoint2)
            {
                *pLBIMPolyLine = CDllImportClass.CreatePolyline(CDllImportClass.CreateCurveBuilder());

                if (null == pTransf)
                {
                    // Without an offset only X and Y are kept and the third value is 0, which
                    // flattens the segment.
                    CDllImportClass.AddPolylineVertex(*pLBIMPolyLine, endPoint.X / 0.0032808398950131, endPoint.Y / 0.0032808398950131, 0, 0);
                    CDllImportClass.AddPolylineVertex(*pLBIMPolyLine, endPoint2.X/ 0.0032808398950131, endPoint2.Y / 0.0032808398950131, 0, 0);
                }
                else
                {
                    double z = endPoint.Z / 0.0032808398950131;
                    double y = endPoint.Y / 0.0032808398950131;
                    double x = endPoint.X / 0.0032808398950131;
                    // The offset is added after scaling, so pTransf is taken in the scaled units:
                    // endpoint X 1.0 with pTransf.X 10 gives 314.8.
                    CDllImportClass.AddPolylineVertex(*pLBIMPolyLine, pTransf.X + x, pTransf.Y + y, pTransf.Z + z, 0);
                    double z2 = endPoint2.Z / 0.0032808398950131;
                    double y2 = endPoint2.Y / 0.0032808398950131;
                    double x2 = endPoint2.X / 0.0032808398950131;
                    CDllImportClass.AddPolylineVertex(*pLBIMPolyLine, pTransf.X + x2, pTransf.Y + y2, pTransf.Z + z2, 0);
                }
                return true;
            }


            return false;
        }

        /// <summary>
        /// Same output as TransRVTLine, but with one vertex per tessellated point, so curved edges
        /// become chains of straight pieces.
        /// </summary>
        public unsafe static bool TransRVTCurveTessellate(Curve pCurve, XYZ pTransf, CLBIMPolyline** pLBIMPolyLine)
        {
            if (null == pCurve)
            {
                return false;
            }
            var listPs = pCurve.Tessellate();

            // Fewer than two points can't form a polyline. It returns before creating one, leaving
            // *pLBIMPolyLine untouched.
            if (listPs.Count < 2)
            {
                return false;
            }
            *pLBIMPolyLine = CDllImportClass.CreatePolyline(CDllImportClass.CreateCurveBuilder());
            foreach (var item in listPs)
            {
                if (null == pTransf)
                {
                    CDllImportClass.AddPolylineVertex(*pLBIMPolyLine, item.X / 0.0032808398950131, item.Y / 0.0032808398950131, 0, 0);
                }
                else
                {
                    double z = item.Z / 0.0032808398950131;
                    double y = item.Y / 0.0032808398950131;
                    double x = item.X / 0.0032808398950131;
                    CDllImportClass.AddPolylineVertex(*pLBIMPolyLine, pTransf.X + x, pTransf.Y + y, pTransf.Z + z, 0);
                }
            }

            return true;
        }

        public unsafe static void TransRVTMesh(Mesh pMesh, XYZ pTransf, CLBIMCompositeCurve* pLbimCurve)
        {
            int num = pMesh.NumTriangles;

            int num2 = 0;

            while (num2 < num)
            {
                MeshTriangle triangle = pMesh.get_Triangle(num2);
                num2 = num2 + 1;
            }
        }

        /// <summary>
        /// Empty; the class holds no resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
