/*
 * Maps one Revit rebar element, either a single Rebar or a RebarInSystem, into LBIM data; this
 * piece of the partial class holds the entry point, the setup calls and the geometry helpers.
 * Callers pass the host LBIM component and the floor bottom elevation through the two setters,
 * then call RunMappingRVTElement. That method reads the element's parameters and sends a uniform,
 * non-free-form Rebar to MappingUniformRebar and any other Rebar to MappingVaryingLengthRebar. The
 * helpers build a local frame from the bar's centerline, move the curves into it and turn them
 * into an LBIM polyline. A table filled at construction turns a bar grade designation into its
 * level string.
 */
using System;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using System.Collections.Generic;
using RVTOperation;
using LBIM.Product;
using LBIM.GeometryPrimitiveResource;
using LBIM.Enumerations;
using LBIM.Metadata;

namespace RVTMapping
{
    /**------------------------------------------
     * 类名：CMappingRVTSteel
     * 功能：钢构件映射类
     * 创建日期：2016.09.02
     * ------------------------------------------*/
    internal partial class CMappingRVTSteel : CMappingRVTElement
    {
        /// <summary>
        /// Raw pointer to the host LBIM component; stays null until SetHostSComponent is called.
        /// </summary>
        private unsafe CLBIMComponentElement* m_pHostSComp = null;  //宿主构件
        /// <summary>
        /// Bottom elevation of the bar's floor; stays 0.0 unless SetBotFloorElevation is called.
        /// </summary>
        private double m_dFloorBot = 0.0; //所在楼层的底标高
        /// <summary>
        /// Grade designation to level string table, filled once by the constructor through
        /// InitRebarLevel and read by GetLevelByRebarBarType.
        /// </summary>
        private Dictionary<string, string> m_mapRebarLevel = null;  //钢筋牌号映射等级
        /// <summary>
        /// Reset on every RunMappingRVTElement call and set only in MappingRVTRebar, so a
        /// RebarInSystem always leaves it false.
        /// </summary>
        private bool m_bIsRebarFreeForm = false;  //是否为自由形状

        #region 公开方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public CMappingRVTSteel()
        {
            m_bIsRebarFreeForm = false;
            // The flag is set only after InitRebarLevel returns, so if it throws, the finally
            // block runs base.Dispose(true) before the exception leaves the constructor.
            bool bInitialized = false;
            try
            {
                InitRebarLevel();
                bInitialized = true;
            }
            finally
            {
                if (!bInitialized)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// 执行构件映射（单构件调用接口）
        /// </summary>
        /// <param name="pElement">Revit构件</param>
        /// <returns></returns>
        public override bool RunMappingRVTElement(Element pElement)
        {
            // A null element returns false before any member state is touched.
            if (null == pElement)
            {
                return false;
            }

            // The instance can be reused for several elements, so the free-form flag from a
            // previous Rebar must not carry over.
            m_bIsRebarFreeForm = false;  //设置是否自由形状的默认值
            m_pElement = pElement;
            GetAllParameters(pElement);

            // Rebar is tested first; an element that is neither type falls through and returns
            // false.
            Rebar pRebar = m_pElement as Rebar;
            RebarInSystem pRebarSys = m_pElement as RebarInSystem;
            if (null != pRebar)
            {
                return MappingRVTRebar(pRebar);
            }
            else if (null != pRebarSys)
            {
                return MappingRVTRebarInSystem(pRebarSys);
            }

            return false;
        }

        /// <summary>
        /// 设置宿主构件（首先调用）
        /// </summary>
        /// <param name="pHostSComp">LBIMSComp构件</param>
        public unsafe void SetHostSComponent(CLBIMComponentElement* pHostSComp)
        {
            // Should be set before RunMappingRVTElement, as the summary's call order says.
            m_pHostSComp = pHostSComp;
        }

        /// <summary>
        /// 设置楼层底标高（其次调用）
        /// </summary>
        /// <param name="dForBot">楼层底</param>
        public void SetBotFloorElevation(double dForBot)
        {
            // Should be set after the host and before mapping.
            this.m_dFloorBot = dForBot;
        }

        #endregion

        #region 保护方法

        /// <summary>
        /// 获取钢筋牌号映射等级
        /// </summary>
        private void InitRebarLevel()
        {
            // 映射表，按照 LBIM标识符-级别 的对应关系存储
            if (null == m_mapRebarLevel)
            {
                // Only the dictionary allocation is guarded; the entries below are added without
                // checks, so a second call on a filled map would make Dictionary.Add throw on the
                // duplicate keys.
                m_mapRebarLevel = new Dictionary<string, string>();
            }

            // Plain and low grades map to "1", 335 grades to "2", 400 grades to "3" and 500 grades
            // to "4"; for example "HRB400E" gives "3".
            m_mapRebarLevel.Add("HPB235", "1");
            m_mapRebarLevel.Add("HPB300", "1");
            m_mapRebarLevel.Add("Q235", "1");
            m_mapRebarLevel.Add("HRB335", "2");
            m_mapRebarLevel.Add("HRB335E", "2");
            m_mapRebarLevel.Add("HRBF335E", "2");
            m_mapRebarLevel.Add("HRB400", "3");
            m_mapRebarLevel.Add("HRB400E", "3");
            m_mapRebarLevel.Add("HRB500", "4");
            m_mapRebarLevel.Add("HRB500E", "4");
            m_mapRebarLevel.Add("HRBF500E", "4");
        }

        /// <summary>
        /// Rvt单钢筋构件映射
        /// </summary>
        /// <param name="pRebar">Revit钢筋单构件</param>
        /// <returns>true：成功；false：失败</returns>
        private bool MappingRVTRebar(Rebar pRebar)
        {
            if (null == pRebar)
            {
                return false;
            }
            m_bIsRebarFreeForm = pRebar.IsRebarFreeForm();
            // A free-form bar always takes the varying path, whatever its distribution type; only
            // a shape-driven bar with Uniform distribution takes the uniform path.
            if (!m_bIsRebarFreeForm && DistributionType.Uniform == pRebar.DistributionType)
            {
                //单构件-等间距
                return MappingUniformRebar(pRebar);
            }
            else
            {
                //单构件-不等间距或自由形状
                return MappingVaryingLengthRebar(pRebar);
            }
        }

        /// <summary>
        /// 是否闭合
        /// </summary>
        /// <param name="pCurves">Revit曲线集合</param>
        /// <returns></returns>
        private bool IsClosed(IList<Curve> pCurves)
        {
            // A null list returns false; otherwise the first curve's start is compared with the
            // last curve's end.
            if (null != pCurves)
            {
                int nSizeOfVec = pCurves.Count;
                Curve curveFirst = pCurves[0];
                // With a single curve, its own start and end are compared, so a one-curve loop
                // still counts as closed.
                XYZ pFirstPoint = GetEndPoint(ETypeOfEndPoint.eBeginPt, curveFirst);

                Curve curveEnd = pCurves[nSizeOfVec - 1];
                XYZ pEndPoint = GetEndPoint(ETypeOfEndPoint.eEndPt, curveEnd);

                // IsAlmostEqualTo uses Revit's tolerance, so near-coincident ends count as closed.
                if (null != pFirstPoint
                    && null != pEndPoint
                    && pFirstPoint.IsAlmostEqualTo(pEndPoint))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 获取曲线起点或终点坐标
        /// </summary>
        /// <param name="ePtType">点类型：ETypeOfEndPoint</param>
        /// <param name="pCurve">Revit曲线</param>
        /// <returns></returns>
        private XYZ GetEndPoint(ETypeOfEndPoint ePtType, Curve pCurve)
        {
            if (null != pCurve)
            {
                // Tessellation gives the end point for non-arc curves, and fewer than two points
                // returns null.
                IList<XYZ> lstPoints = pCurve.Tessellate();
                int nSize = lstPoints.Count;
                if (nSize < 2)
                {
                    return null;
                }

                XYZ pPoint = null;
                Arc pArc = pCurve as Arc;
                if (null != pArc)
                {
                    // Arcs use the exact parameter endpoints (0 for the start, 1 for the end).
                    if (ETypeOfEndPoint.eEndPt == ePtType)
                    {
                        pPoint = pArc.GetEndPoint(1);
                    }
                    else
                    {
                        pPoint = pArc.GetEndPoint(0);
                    }
                }
                else
                {
                    if (ETypeOfEndPoint.eEndPt == ePtType)
                    {
                        // For other curves the end is the last tessellated point, while the start
                        // comes from GetEndPoint(0).
                        pPoint = lstPoints[nSize - 1];
                    }
                    else
                    {
                        pPoint = pCurve.GetEndPoint(0);
                    }
                }

                return pPoint;
            }

            return null;
        }

        /// <summary>
        /// 创建局部坐标系变换矩阵
        /// </summary>
        /// <param name="pElement">Revit构件</param>
        /// <returns>坐标系变换矩阵</returns>
        private Transform CreateLocalCoordinateTransform(Element pElement)
        {
            if (null == pElement)
            {
                return null;
            }

            Transform trans;
            XYZ zPoint; //原始的 z轴方向
            XYZ xPoint; //局部 x轴方向
            Curve pCurve = null;  //中心线的首段曲线
            IList<Curve> pCurves;

            Rebar pRebar = pElement as Rebar;
            RebarInSystem pRebarSys = pElement as RebarInSystem;
            if (null != pRebar)
            {
                // The false flags keep hooks and bend radii, only planar curves are returned, and
                // index 0 picks the first bar position of the set.
                pCurves = pRebar.GetCenterlineCurves(false, false, false, MultiplanarOption.IncludeOnlyPlanarCurves, 0);
                // The shape normal is only the fallback z axis; the loop below replaces it with
                // the first arc's normal.
                zPoint = pRebar.GetShapeDrivenAccessor().Normal;
            }
            else if (null != pRebarSys)
            {
                pCurves = pRebarSys.GetCenterlineCurves(false, false, false);
                zPoint = pRebarSys.Normal;
            }
            else
            {
                return null;
            }

            //将z轴方向指定为第一个圆弧节点的法线方向
            IEnumerator<Curve> iterCurves = pCurves.GetEnumerator();
            // Stops at the first Arc found; if there is no arc, z stays the element normal.
            while (iterCurves.MoveNext())
            {
                Arc pArc = iterCurves.Current as Arc;
                if (null != pArc)
                {
                    zPoint = pArc.Normal;
                    break;
                }
            }

            // The x axis comes from the first centerline curve, which also gives the frame origin.
            pCurve = pCurves[0];
            if (null == pCurve as Line && null == pCurve as Arc)
            {
                //既非直线也非圆弧时，由z轴与全局y轴求出局部坐标系x'轴
                //注意z和y不能平行
                xPoint = zPoint.CrossProduct(XYZ.BasisY);
            }
            else
            {
                //从当前节点的起点计算该点的切线方向
                Transform tDerivative = pCurve.ComputeDerivatives(0, true);
                if (null != tDerivative)
                {
                    //并将该方向作为x轴的方向
                    xPoint = tDerivative.BasisX;
                }
                else
                {
                    //当前节点的起点计算法失败,使用默认的x轴
                    xPoint = XYZ.BasisX;
                }
            }

            //由z轴和x'轴求出y'轴
            XYZ yPoint = zPoint.CrossProduct(xPoint);

            //构建3D变换矩阵
            trans = Transform.Identity;
            // Each axis is normalized, so the frame is orthonormal only when x and z are
            // perpendicular.
            trans.set_Basis(0, xPoint.Normalize());
            trans.set_Basis(1, yPoint.Normalize());
            trans.set_Basis(2, zPoint.Normalize());
            // With the origin at the first curve's start, that point becomes (0,0,0) in local
            // coordinates.
            trans.Origin = pCurve.GetEndPoint(0);

            return trans;
        }

        /// <summary>
        /// 转换为局部坐标曲线集合
        /// </summary>
        /// <param name="pListCurves">Revit曲线集合（全局）</param>
        /// <param name="pTrans">Revit变换矩阵</param>
        /// <returns></returns>
        private IList<Curve> TransToLocCoordCurves(IList<Curve> pListCurves, Transform pTrans)
        {
            // A null input list returns null instead of an empty list.
            IList<Curve> pResList = null;
            if (null != pListCurves)
            {
                pResList = new List<Curve>();
                IEnumerator<Curve> iter = pListCurves.GetEnumerator();
                while (iter.MoveNext())
                {
                    Curve curve = iter.Current;
                    // CreateTransformed builds a new curve, so the caller's global curves are left
                    // unchanged and the output keeps the input order.
                    pResList.Add(curve.CreateTransformed(pTrans));
                }
            }
            return pResList;
        }

        /// <summary>
        /// 创建单钢筋LBIM多段线
        /// </summary>
        /// <param name="pElement">Bebar构件</param>
        /// <param name="pLBIMPolyLine">输出LBIM多段线</param>
        /// <returns></returns>
        private unsafe bool CreateRebarLBIMPolyLine(Element pElement, CLBIMPolyline** pLBIMPolyLine)
        {
            // Uses the same centerline query as CreateLocalCoordinateTransform, so the curves
            // match the frame built from them.
            IList<Curve> pRevitCurves;
            Rebar pRebar = pElement as Rebar;
            RebarInSystem pRebarSys = pElement as RebarInSystem;
            if (null != pRebar)
            {
                pRevitCurves = pRebar.GetCenterlineCurves(false, false, false, MultiplanarOption.IncludeOnlyPlanarCurves, 0);
            }
            else if (null != pRebarSys)
            {
                pRevitCurves = pRebarSys.GetCenterlineCurves(false, false, false);
            }
            else
            {
                return false;
            }

            //获取坐标系变换矩阵
            Transform pTransMtx = CreateLocalCoordinateTransform(pElement);
            if (null == pTransMtx)
            {
                return false;
            }

            //Rvt->Lbim（局部坐标）->Rvt
            //创建局部坐标系下的中心线多段线
            IList<Curve> pLocCurves = TransToLocCoordCurves(pRevitCurves, pTransMtx.Inverse);
            // TransToLBIMPolyLine writes the result through the output pointer; if it fails, this
            // method returns false.
            if (!TransToLBIMPolyLine(pLocCurves, pLBIMPolyLine))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 根据钢筋牌牌号查等级
        /// </summary>
        /// <param name="strName">钢筋牌牌号</param>
        /// <returns></returns>
        private string GetLevelByRebarBarType(string strName)
        {
            // The lookup uses the default ordinal, case-sensitive comparer, so "HRB335" gives "2",
            // while "hrb335" or any unlisted designation gives null.
            if (m_mapRebarLevel.ContainsKey(strName))
            {
                return m_mapRebarLevel[strName];
            }

            return null;
        }

        #endregion

    }
}
