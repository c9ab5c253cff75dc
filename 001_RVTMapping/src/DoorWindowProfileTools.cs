/*
 * Classifies a door or window opening profile, given as a list of Revit curves, as a rectangle or
 * a circle and reports its size through pointer arguments, divided by 0.0032808398950131. For
 * rectangles, ConnectedLines first chains the straight edges end to end. ModifiedLines then merges
 * consecutive collinear pieces through CombineConnectedLine, including the pair that wraps from
 * last to first, so a rectangle whose sides are split into several segments still reduces to four
 * lines. IsRectProfile checks those four for right angles and reads height and width from them.
 * IsCircleProfile needs every curve to be an arc with one shared radius and center.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace RVTMapping
{
    class DoorWindowProfileTools : IDisposable
    {
        private DoorWindowProfileTools()
        {
        }

        /// <summary>
        /// Returns true only when every curve is a Line, the merged outline has exactly four sides,
        /// each side is perpendicular to the next (side 3 is checked against side 0 through the
        /// modulo), and at least one side is vertical. Example: a 3 by 7 outline drawn as five
        /// pieces, one vertical side split in two, merges to four lines and gives width 3 and
        /// height 7 before scaling.
        /// </summary>
        public unsafe static bool IsRectProfile(List<Curve> pProfile, double* dWidth, double* dHeight)
        {
            if (null == pProfile)
            {
                return false;
            }

            List<Line> oLineProfile = new List<Line>();

            // Any arc or other non-line curve rejects the profile at once.
            foreach (Curve curve in pProfile)
            {
                Line profileLine = curve as Line;

                if (null != profileLine)
                {
                    oLineProfile.Add(profileLine);
                }
                else
                {
                    return false;
                }
            }

            List<Line> list = ModifiedLines(oLineProfile);

            if (null == list || 4 != list.Count)
            {
                return false;
            }

            bool bHeight = false;
            for (int i = 0; i < 4; i = i + 1)
            {
                Line line = list[i];
                XYZ direction = list[(i + 1) % 4].Direction;
                XYZ direction2 = line.Direction;

                // Right-angle test on the dot product of the two directions within 1e-7; Revit
                // line directions are unit vectors, so this is the cosine of their angle.
                if ((null == direction2 || null == direction || !(Math.Abs(direction2.DotProduct(direction)) < 0.0000001)))
                {
                    return false;
                }

                XYZ direction3 = line.Direction;
                XYZ basisZ = XYZ.BasisZ;

                if (null != basisZ && null != direction3)
                {
                    double num = basisZ.AngleTo(direction3);

                    // A side at angle 0 or π to the Z axis is vertical and sets the height; if
                    // several are vertical, the last one visited wins.
                    if (num < 1E-07 || Math.Abs(num - 3.1415926535897931) < 1E-07)
                    {
                        *dHeight = line.Length;
                        bHeight = true;
                    }
                        
                    else
                    {
                        XYZ direction4 = line.Direction;
                        XYZ basisZ2 = XYZ.BasisZ;

                        // Otherwise, a side whose dot product with Z is below 1e-7 sets the width,
                        // and again the last one visited wins.
                        if (null != basisZ2 && null != direction4 && basisZ2.DotProduct(direction4) < 0.0000001)
                        {
                            *dWidth = line.Length;
                        }
                    }
                    
                }
            }

            // Without a vertical side the profile is rejected and the outputs are left unscaled.
            // Scaling happens once here, after all sides are read.
            if (!bHeight)
            {
                return false;
            }
            else
            {
                *dHeight = (*dHeight/ 0.0032808398950131);
                *dWidth = (*dWidth/ 0.0032808398950131);
                return true;
            }
        }

        /// <summary>
        /// Accepts only a list made entirely of arcs that share one radius and one center, matched
        /// with IsAlmostEqualTo, and returns that radius scaled. An empty list skips the loop and
        /// returns true with dRadius computed from -0.1, about -30.48.
        /// </summary>
        public unsafe static bool IsCircleProfile(List<Curve> pProfile, double* dRadius)
        {
            if (null == pProfile)
            {
                return false;
            }

            // -0.1 marks that no radius is set yet; the first arc replaces it, since any value
            // below 1e-7 counts as unset.
            double num = -0.1;
            XYZ center = null;

            foreach (Curve curve in pProfile)
            {
                Arc arc = curve as Arc;

                if (null == arc)
                {
                    return false;
                }

                double radius = arc.Radius;

                if (num < 0.0000001)
                {
                    num = radius;
                }
                else
                {
                    // Rejects an arc whose radius is more than 1e-7 below the first arc's radius.
                    if (num - radius > 0.0000001)
                    {
                        return false;
                    }
                }

                if (null == center)
                {
                    center = arc.Center;
                }
                else
                {
                    if (!arc.Center.IsAlmostEqualTo(center))
                    {
                        return false;
                    }
                }
            }

            *dRadius = (num / 0.0032808398950131);
            return true;
        }

        /// <summary>
        /// Perpendicular when the absolute dot product is below 1e-7; a null argument gives false.
        /// The dot product is not normalized, so for non-unit vectors the tolerance scales with
        /// their lengths.
        /// </summary>
        public static bool IsRerpendicular(XYZ pFirstDir, XYZ pSecondDir)
        {
            if (null != pFirstDir && null != pSecondDir)
            {
                if (Math.Abs(pFirstDir.DotProduct(pSecondDir)) < 1E-07)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Parallel or antiparallel: the angle between them is within 1e-7 of 0 or π. A null
        /// argument gives false.
        /// </summary>
        public static bool IsParallel(XYZ pFirstDir, XYZ pSecondDir)
        {
            if (null != pFirstDir && null != pSecondDir)
            {
                double num = pFirstDir.AngleTo(pSecondDir);

                if (num < 1E-07 || Math.Abs(num - 3.1415926535897931) < 1E-07)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// A comparison for sorting by length. Null sorts before any line, and two nulls compare
        /// equal.
        /// </summary>
        protected static int CompareLineByLength(Line x, Line y)
        {
            if (null == x)
            {
                int num = 0;

                if (null != y)
                {
                    num = -1;
                }

                return num;
            }

            if (null == y)
            {
                return 1;
            }

            double length = x.Length;

            return length.CompareTo(y.Length);
        }

        /// <summary>
        /// Same null order, then ordered by the Z of each line's Origin.
        /// </summary>
        protected static int CompareLineByZAxis(Line x, Line y)
        {
            if (null == x)
            {
                int num = 0;

                if (null != y)
                {
                    num = -1;
                }

                return num;
            }

            if (null == y)
            {
                return 1;
            }

            double z = x.Origin.Z;

            return z.CompareTo(y.Origin.Z);
        }

        /// <summary>
        /// Same null order, then ordered by the X of each line's Origin.
        /// </summary>
        protected static int CompareLineByXAxis(Line x, Line y)
        {
            if (null == x)
            {
                int num = 0;

                if (null != y)
                {
                    num = -1;
                }

                return num;
            }

            if (null == y)
            {
                return 1;
            }

            double x2 = x.Origin.X;

            return x2.CompareTo(y.Origin.X);
        }

        /// <summary>
        /// Orders the lines into a chain by walking from the first line's end point. Each step
        /// scans the whole list for a line whose intersection with the current one is a single
        /// point at the current free end. The loop runs Count−1 times, so a successful result has
        /// as many entries as the input. Needs a non-empty list, because index 0 is read. Returns
        /// null if a step finds no such line or an intersection is not exactly one point.
        /// </summary>
        protected static List<Line> ConnectedLines(List<Line> pProfile)
        {
            Line line = pProfile[0];
            XYZ endPoint = line.GetEndPoint(1);
            int num = 0;
            List<Line> list = new List<Line>();
            list.Add(line);
            num = 0;

            while (num < pProfile.Count - 1)
            {
                Line nextLine = null;

                foreach (Line line2 in pProfile)
                {
                    IntersectionResultArray intersectionResultArray = null;

                    SetComparisonResult setComparisonResult = line.Intersect(line2, out intersectionResultArray);

                    // Only Superset or Overlap results are examined; lines with any other
                    // comparison result are passed over.
                    if (SetComparisonResult.Superset == setComparisonResult || SetComparisonResult.Overlap == setComparisonResult)
                    {
                        if (null == intersectionResultArray || 1 != intersectionResultArray.Size)
                        {
                            return null;
                        }

                        if (intersectionResultArray[0].XYZPoint.IsAlmostEqualTo(endPoint))
                        {
                            nextLine = line2;
                            break;
                        }
                    }
                }

                if (null == nextLine)
                {
                    return null;
                }

                line = nextLine;
                XYZ endPoint2 = nextLine.GetEndPoint(0);
                XYZ endPoint3 = nextLine.GetEndPoint(1);

                // The next free end is whichever end of the new line is not the shared point, so
                // the chain follows lines drawn in either direction.
                if (endPoint.IsAlmostEqualTo(endPoint2))
                {
                    endPoint = endPoint3;
                }
                else
                {
                    endPoint = endPoint2;
                }
                list.Add(nextLine);
                num = (num + 1);
            }

            return list;
        }

        /// <summary>
        /// Merges runs of consecutive collinear lines in the chained profile. Example: chain
        /// A,B,C,D,E, where A and B lie on one straight side, gives [A+B, C, D, E]. Returns null
        /// for a null or empty list or when ConnectedLines fails.
        /// </summary>
        protected static List<Line> ModifiedLines(List<Line> pProfile)
        {
            List<Line> list = null;
            Line line = null;

            if (null != pProfile && 1 <= pProfile.Count)
            {
                List<Line> list2 = ConnectedLines(pProfile);

                if (null != list2 && 1 <= list2.Count)
                {
                    list = new List<Line>();
                    line = list2[0];
                    int num = list2.Count;
                    int num2 = 1;

                    while (num2 < num)
                    {
                        Line second = list2[num2];
                        // line is both the first input and the ref output. On success it becomes
                        // the merged line and the run continues; on failure it is unchanged, is
                        // stored, and a new run starts from second.
                        if (!CombineConnectedLine(line, second, ref line))
                        {
                            list.Add(line);
                            line = second;
                        }
                        num2 = num2 + 1;
                    }

                    if (null != line)
                    {
                        list.Add(line);
                    }

                    int count = list.Count;
                    // Also merges the closing pair, for a chain that starts partway along a
                    // straight side. After RemoveAt(0) the last element sits at count-2, which is
                    // why that index is removed next; the merged line goes to the front.
                    if (CombineConnectedLine(list[0], list[count - 1], ref line))
                    {
                        list.RemoveAt(0);
                        list.RemoveAt(count - 2);
                        list.Insert(0, line);
                    }

                    return list;
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Builds one bound line covering two collinear pieces and returns true. If their
        /// directions are neither equal nor opposite within 1e-7, it returns false and pMergedLine
        /// is not touched.
        /// </summary>
        protected static bool CombineConnectedLine(Line pFirstLine, Line pSecondLine, ref Line pMergedLine)
        {
            double num = pFirstLine.Direction.AngleTo(pSecondLine.Direction);

            if (num < 1E-07)
            {
                // Same direction: if first ends where second starts, the merge runs from first's
                // start to second's end; otherwise second is taken to come before first.
                if (pFirstLine.GetEndPoint(1).IsAlmostEqualTo(pSecondLine.GetEndPoint(0)))
                {
                    pMergedLine = Autodesk.Revit.DB.Line.CreateBound(pFirstLine.GetEndPoint(0), pSecondLine.GetEndPoint(1));
                }
                else
                {
                    pMergedLine = Autodesk.Revit.DB.Line.CreateBound(pSecondLine.GetEndPoint(0), pFirstLine.GetEndPoint(1));
                }
            }
            else
            {
                if (Math.Abs(num - 3.1415926535897931) >= 1E-07)
                {
                    return false;
                }
                // Opposite directions: if the two start points meet, the merge spans the two end
                // points; otherwise it spans second's start to first's start.
                if (pFirstLine.GetEndPoint(0).IsAlmostEqualTo(pSecondLine.GetEndPoint(0)))
                {
                    pMergedLine = Autodesk.Revit.DB.Line.CreateBound(pFirstLine.GetEndPoint(1), pSecondLine.GetEndPoint(1));
                }
                else
                {
                    pMergedLine = Autodesk.Revit.DB.Line.CreateBound(pSecondLine.GetEndPoint(0), pFirstLine.GetEndPoint(0));
                }
            }
            return true;
        }

        /// <summary>
        /// Empty; the class holds nothing to release.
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
