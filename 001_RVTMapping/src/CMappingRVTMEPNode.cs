/*
 * Serves as a base for MEP node mappers and holds graph libraries: one irregular library keyed by
 * string, whose entries are point-to-string tables, plus three tables of single point-string pairs
 * for horizontal, vertical-up and vertical-down transitions. It also holds a rotation angle and a
 * library count. The constructor creates the tables empty, and both disposal paths reach
 * DisposeGraphLib, which disposes the XYZ keys and clears every table. EndMappingRVTElement saves
 * the components and then the graph library. GetIntersectAngleToXAxis turns a direction vector
 * into a heading in radians.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using LBIM.DomainResource;
using LBIM.Product;

namespace RVTMapping
{
    class CMappingRVTMEPNode : CMappingRVTElement
    {
        public CMappingRVTMEPNode()
            : base()
        {
            // Rotation starts at zero radians and the library count at one. DisposeGraphLib later
            // resets only the rotation; m_iGraphLibNumber keeps its value.
            m_dRotation = 0.0;
            m_iGraphLibNumber = 1;
            m_dictGraphLibIrregular = new Dictionary<String, Dictionary<XYZ, String>>();
            m_dictGraphLibHorizontal = new Dictionary<string, KeyValuePair<XYZ, String>>();
            m_dictGraphLibVerticalUp = new Dictionary<string, KeyValuePair<XYZ, String>>();
            m_dictGraphLibVerticalDown = new Dictionary<string, KeyValuePair<XYZ, String>>();
        }

        /// <summary>
        /// DisposeManaged chains into DisposeUnManaged, so disposing true and false both clear the
        /// graph libraries before the base class runs, which it does from a finally block.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // 释放托管资源
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    // 释放非托管资源
                    DisposeUnManaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void DisposeManaged()
        {
            // 释放托管资源代码
            DisposeUnManaged();
        }

        private void DisposeUnManaged()
        {
            // 释放非托管资源代码
            DisposeGraphLib();
        }

        /// <summary>
        /// Each of the four blocks walks one table, disposes any XYZ key that implements
        /// IDisposable, and clears the table only after its enumerator has finished. Changing a
        /// Dictionary while it is being enumerated throws InvalidOperationException.
        /// </summary>
        private void DisposeGraphLib()
        {
            {
                IEnumerator<KeyValuePair<String, Dictionary<XYZ, String>>> iterDict = m_dictGraphLibIrregular.GetEnumerator();
                while (iterDict.MoveNext())
                {
                    KeyValuePair<String, Dictionary<XYZ, String>> pKeyValue = iterDict.Current;
                    Dictionary<XYZ, String> pDictTemp = pKeyValue.Value;
                    IEnumerator<KeyValuePair<XYZ, String>> iterDictTemp = pDictTemp.GetEnumerator();
                    while (iterDictTemp.MoveNext())
                    {
                        KeyValuePair<XYZ, String> pKeyValueTemp = iterDictTemp.Current;
                        XYZ pXYZ = pKeyValueTemp.Key;
                        if (null != pXYZ)
                        {
                            IDisposable ptDisposable = pXYZ as IDisposable;
                            if (null != ptDisposable)
                            {
                                ptDisposable.Dispose();
                            }
                        }
                    }
                    // Clearing an inner table here is allowed because the outer enumerator walks
                    // only the outer dictionary. The outer dictionary is cleared after the loop.
                    pDictTemp.Clear();
                }

                m_dictGraphLibIrregular.Clear();
            }

            {
                // In the transition tables only the XYZ inside each value is disposed; the string
                // keys and string values need no release.
                IEnumerator<KeyValuePair<String, KeyValuePair<XYZ, String>>> iter = m_dictGraphLibHorizontal.GetEnumerator();
                while (iter.MoveNext())
                {
                    KeyValuePair<String, KeyValuePair<XYZ, String>> pKeyValue = iter.Current;
                    KeyValuePair<XYZ, String> pKeyValueTemp = pKeyValue.Value;
                    XYZ pXYZ = pKeyValueTemp.Key;
                    if (null != pXYZ)
                    {
                        IDisposable ptDisposable = pXYZ as IDisposable;
                        if (null != ptDisposable)
                        {
                            ptDisposable.Dispose();
                        }
                    }
                }

                m_dictGraphLibHorizontal.Clear();
            }

            {
                IEnumerator<KeyValuePair<String, KeyValuePair<XYZ, String>>> iter = m_dictGraphLibVerticalUp.GetEnumerator();
                while (iter.MoveNext())
                {
                    KeyValuePair<String, KeyValuePair<XYZ, String>> pKeyValue = iter.Current;
                    KeyValuePair<XYZ, String> pKeyValueTemp = pKeyValue.Value;
                    XYZ pXYZ = pKeyValueTemp.Key;
                    if (null != pXYZ)
                    {
                        IDisposable ptDisposable = pXYZ as IDisposable;
                        if (null != ptDisposable)
                        {
                            ptDisposable.Dispose();
                        }
                    }
                }

                m_dictGraphLibVerticalUp.Clear();
            }

            {
                IEnumerator<KeyValuePair<String, KeyValuePair<XYZ, String>>> iter = m_dictGraphLibVerticalDown.GetEnumerator();
                while (iter.MoveNext())
                {
                    KeyValuePair<String, KeyValuePair<XYZ, String>> pKeyValue = iter.Current;
                    KeyValuePair<XYZ, String> pKeyValueTemp = pKeyValue.Value;
                    XYZ pXYZ = pKeyValueTemp.Key;
                    if (null != pXYZ)
                    {
                        IDisposable ptDisposable = pXYZ as IDisposable;
                        if (null != ptDisposable)
                        {
                            ptDisposable.Dispose();
                        }
                    }
                }

                m_dictGraphLibVerticalDown.Clear();
            }

            // Rotation is reset together with the tables.
            m_dRotation = 0.0;
        }

        /// <summary>
        /// Components are saved first and the graph library second, both through the shared
        /// CLBIMDataManager instance.
        /// </summary>
        public override void EndMappingRVTElement()
        {
            // 保存构件
            CLBIMDataManager.GetInstancePtr().SaveSComponent();
            CLBIMDataManager.GetInstancePtr().SaveMepGraphLib();
        }

        /// <summary>
        /// Leaves both outputs untouched, so whatever domain and type the caller preset stay in
        /// place.
        /// </summary>
        protected override unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, ELBIMComponentType* eType)
        {
        }

        /// <summary>
        /// Returns the heading of the vector counterclockwise from +X, in radians from 0 up to but
        /// not including 2π. Components within 0.0001 of zero snap to an axis: (1, 0.00005) gives
        /// 0, (0, −1) gives 3π/2, and the zero vector gives π because its dx is not positive.
        /// </summary>
        protected Double GetIntersectAngleToXAxis(XYZ pRotateNormal)
        {
            Double dx = pRotateNormal.X;
            Double dy = pRotateNormal.Y;

            if (Math.Abs(dy) < 0.0001)
            {
                if (dx > 0.0)
                    return 0.0;
                else
                    return Math.PI;
            }

            if (Math.Abs(dx) < 0.0001)
            {
                if (dy > 0.0)
                    return Math.PI / 2;
                else
                    return Math.PI / 2 * 3;
            }

            // Off an axis, AngleTo gives an unsigned angle from 0 to π, and a negative Y turns it
            // into 2π minus that angle: (1, 1) gives π/4 and (1, −1) gives 7π/4. AngleTo measures
            // in 3D, so the result is the planar heading only when Z is zero.
            if (dy > 0.0)
                return XYZ.BasisX.AngleTo(pRotateNormal);
            else if (dy < 0.0)
                return 2 * Math.PI - XYZ.BasisX.AngleTo(pRotateNormal);
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// 桥架图集库
        /// </summary>
        private readonly Dictionary<String, Dictionary<XYZ, String>> m_dictGraphLibIrregular;
        /// <summary>
        /// 桥架水平过度图块
        /// </summary>
        private readonly Dictionary<String, KeyValuePair<XYZ, String>> m_dictGraphLibHorizontal;
        /// <summary>
        /// 桥架垂直向上过渡图块
        /// </summary>
        private readonly Dictionary<String, KeyValuePair<XYZ, String>> m_dictGraphLibVerticalUp;
        /// <summary>
        /// 桥架垂直向下过渡图块
        /// </summary>
        private readonly Dictionary<String, KeyValuePair<XYZ, String>> m_dictGraphLibVerticalDown;
        /// <summary>
        /// 桥架的图集总数，包括水平过渡，垂直过渡和其他，之所以用图集的数量做是为了处理组合桥架的问题
        /// </summary>
        private int m_iGraphLibNumber;
        /// <summary>
        /// 桥架构件旋转的角度,unit：radian
        /// </summary>
        private Double m_dRotation;
    }
}
