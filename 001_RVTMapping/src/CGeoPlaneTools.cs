/*
 * Flat-geometry helpers over CLBIMPosition, CLBIMVector and CLBIMPolyline pointers, reading and
 * writing values only through CDllImportClass. Distance and equality treat the Z and Y components
 * as a plane pair. GetLineFrame builds a closed outline around a segment in that same pair and
 * carries each endpoint's X component through as the third vertex value. The geometry methods are
 * static and share no state.
 */
using System;
using Autodesk.Revit.DB;
using LBIM.GeometryPrimitiveResource;

namespace RVTMapping {
    class CGeoPlaneTools : IDisposable
    {
        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private CGeoPlaneTools()
        {
        }

        /// <summary>
        /// The Z difference is the first axis and the Y difference the second; X is ignored. E.g.
        /// Z/Y of (3,4) against (0,0) give 5.
        /// </summary>
        public unsafe static double GetPtDist(CLBIMPosition* pt1, CLBIMPosition* pt2)
        {
            double dx = CDllImportClass.GetPositionZComponent(pt1) - CDllImportClass.GetPositionZComponent(pt2);
            double dy = CDllImportClass.GetPositionYComponent(pt1) - CDllImportClass.GetPositionYComponent(pt2);


            return Math.Sqrt(dy * dy + dx * dx);
        }
        /// <summary>
        /// Both the Z and Y differences must be under 0.0001, so points that differ only in X count
        /// as equal.
        /// </summary>
        public unsafe static bool IsPtEqual(CLBIMPosition* pt1, CLBIMPosition* pt2)
        {
            if (Math.Abs(CDllImportClass.GetPositionZComponent(pt1) - CDllImportClass.GetPositionZComponent(pt2)) < 0.0001
                && Math.Abs(CDllImportClass.GetPositionYComponent(pt1) - CDllImportClass.GetPositionYComponent(pt2)) < 0.0001)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A sign of GetVectorNorm picks the ±π/2 fallback, and zero gives -π/2. That fallback is
        /// kept only when the length magnitude is at most 0.0001; otherwise the result is
        /// Atan2(norm, length), e.g. norm 1 and length 1 give π/4.
        /// </summary>
        public unsafe static double GetXAngle(CLBIMVector* vector)
        {
            double result;

            if (CDllImportClass.GetVectorNorm(vector) > 0)
            {

                result = 1.5707963267948966;
            }
            else
            {

                result = -1.5707963267948966;
            }
            
            if (Math.Abs(CDllImportClass.GetVectorLength(vector)) > 0.0001)
            {

                result = Math.Atan2(CDllImportClass.GetVectorNorm(vector), CDllImportClass.GetVectorLength(vector));
            }


            return result;
        }


        /// <summary>
        /// Sets the scalar of every vertex position to 0; an empty polyline is left as it is.
        /// </summary>
        public static unsafe void ResetElvProfile(CLBIMPolyline* pProfile)
        {


            int num = (int)CDllImportClass.GetPolylineVertexCount(pProfile);

            int num2 = 0;

            while (num2 < num)
            {
                CDllImportClass.SetPositionScalar(CDllImportClass.GetPolylinePositionAt(pProfile, (uint)num2), 0);
                num2++;
            }


        }

        /// <summary>
        /// Appends five vertices: a quadrilateral around ptS→ptE, offset by dBaseWidth to each side
        /// perpendicular to the segment, so 2·dBaseWidth wide. The last vertex repeats the first to
        /// close it.
        /// </summary>
        public unsafe static void GetLineFrame(CLBIMPosition* ptS, CLBIMPosition* ptE, double dBaseWidth, CLBIMPolyline* pFrameCurve)
        {
            double num;
            double num2;

            double xCoordinate = CDllImportClass.GetPositionZComponent(ptS);
            double yCoordinate = CDllImportClass.GetPositionYComponent(ptS);
            double xCoordinate2 = CDllImportClass.GetPositionZComponent(ptE);
            double yCoordinate2 = CDllImportClass.GetPositionYComponent(ptE);
            double num3 = xCoordinate - xCoordinate2;
            double num4 = yCoordinate - yCoordinate2;
            // Axis-aligned cases put the whole offset on one coordinate, which also avoids
            // dividing by zero in the slope below.
            if (Math.Abs(num4) < 0.001)
            {
                num = 0.0;
                num2 = dBaseWidth;
            }
            else
            {
                if (Math.Abs(num3) < 0.001)
                {
                    num = dBaseWidth;
                    num2 = 0.0;
                }
                else
                {
                    // The perpendicular slope, scaled to length dBaseWidth. E.g. ptS (0,0), ptE
                    // (4,4), width 1: num5 = -1, num ≈ 0.707, num2 ≈ -0.707.
                    double num5 = -(1.0 / (num4 / num3));
                    num = Math.Sqrt(dBaseWidth * dBaseWidth / (num5 * num5 + 1.0));
                    num2 = num5 * num;
                }
            }

            CDllImportClass.AddPolylineVertex(pFrameCurve, xCoordinate + num, yCoordinate + num2, CDllImportClass.GetPositionXComponent(ptS), 0);
          
            CDllImportClass.AddPolylineVertex(pFrameCurve, xCoordinate2 + num, yCoordinate2 + num2, CDllImportClass.GetPositionXComponent(ptE), 0);
            CDllImportClass.AddPolylineVertex(pFrameCurve, xCoordinate2 - num, yCoordinate2 - num2, CDllImportClass.GetPositionXComponent(ptE), 0);
            CDllImportClass.AddPolylineVertex(pFrameCurve, xCoordinate - num, yCoordinate - num2, CDllImportClass.GetPositionXComponent(ptS), 0);
            CDllImportClass.AddPolylineVertex(pFrameCurve, xCoordinate + num, yCoordinate + num2, CDllImportClass.GetPositionXComponent(ptS), 0);
        }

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
