/*
 * Turns a wall component into a Revit wall built from a closed side profile. RunAppDataMapping
 * lays the component's path out as curves at the bottom level's elevation and again at that
 * elevation plus the extrusion height, then finds or makes a wall type. CreateNonRectangularWall
 * joins the two curve runs with vertical end edges into one loop for Wall.Create. The wall is made
 * inside a sub-transaction that is rolled back on failure, then cached and given its parameters.
 * Lookups turn a native GUID string into a managed key and read the caches; failures return false
 * and leave a reason in m_strLogMsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LBNetProxyServerForTrans;
using Autodesk.Revit.DB;
using AppDataMapToRevit.UtilityTool;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using std;

namespace AppDataMapToRevit.MappingAppData
{
    internal partial class CMappingComponentWall : CMappingComponentData
    {
         /// <summary>
        /// RVT构件WALL的Map<GUID，Element>
        /// </summary>
        private readonly Dictionary<string, Autodesk.Revit.DB.Element> m_mapGUIDtoRvtWall = new Dictionary<string, Autodesk.Revit.DB.Element>();

        /// <summary>
        /// RVT墙顶面为斜线的WALL的Map<OpeningGUID，Element>
        /// </summary>
        private readonly Dictionary<string, Autodesk.Revit.DB.Element> m_mapOpeningtoRvtWall = new Dictionary<string, Autodesk.Revit.DB.Element>();

        /// <summary>
        /// RVT构件WALL的Map<GUID，厚度>
        /// </summary>
        private readonly Dictionary<string, double> m_mapGUIDtoThick = new Dictionary<string, double>();

        /// <summary>
        /// 构造函数
        /// </summary>
        private CMappingComponentWall()
        {

        }

        /// <summary>
        /// this class instance static private pointer 
        /// </summary>
        private static CMappingComponentWall m_pMappingComponentWall = null;

        /// <summary>
        /// 获取实例
        /// </summary>
        public static CMappingComponentWall GetInstance()
        {
            // The mapper is created on first request and reused afterwards, so every caller shares
            // its caches.
            if (null == m_pMappingComponentWall)
            {
                m_pMappingComponentWall = new CMappingComponentWall();
            }
            return m_pMappingComponentWall;
        }

        /// <summary>
        /// 释放实例
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentWall)
            {
                // The field is nulled after disposal, so the next GetInstance starts with new,
                // empty caches.
                m_pMappingComponentWall.Dispose();
                m_pMappingComponentWall = null;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // The finally blocks pass the same flag to the base class even if this class's own
            // cleanup throws.
            if (bDisposing)
            {
                try
                {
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
                    DisposeUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void DisposeManaged()
        {
            // Managed disposal reuses the unmanaged path, so either flag empties the same maps.
            DisposeUnmanaged();
        }

        private void DisposeUnmanaged()
        {
            // Only the two element maps are emptied; thickness entries stay in place.
            m_mapGUIDtoRvtWall.Clear();
            m_mapOpeningtoRvtWall.Clear();
        }

        /// <summary>
        /// 获取RVT构件Wall
        /// </summary>
        ///<param name="strGUID">
        ///传入Spatial构件GUID
        ///</param>
        ///<returns>
        ///RVT构件
        ///</returns>
        public unsafe Element GetRvtWallByGUID(NativeString* strGUID)
        {
            string strGUIDTemp = null;
            // The native string is converted first because the caches use managed string keys; an
            // unknown GUID gives null.
            CCommonTools.GetInstance().LBIMStringToString(strGUID, ref strGUIDTemp);
            
            if (m_mapGUIDtoRvtWall.ContainsKey(strGUIDTemp))
            {
                return m_mapGUIDtoRvtWall[strGUIDTemp];
            }

            return null;
        }

        /// <summary>
        /// 获取RVT构件Wall的厚度
        /// </summary>
        ///<param name="strGUID">
        ///传入Spatial构件GUID
        ///</param>
        ///<returns>
        ///RVT构件
        ///</returns>
        public unsafe double GetRvtWallThickByGUID(NativeString* strGUID)
        {
            string strGUIDTemp = null;
            CCommonTools.GetInstance().LBIMStringToString(strGUID, ref strGUIDTemp);

            if (m_mapGUIDtoThick.ContainsKey(strGUIDTemp))
            {
                return m_mapGUIDtoThick[strGUIDTemp];
            }

            // When no thickness is stored for the GUID, the fixed value 0.8 is returned, so
            // callers always get a number.
            return 0.8;
        }

        /// <summary>
        /// 获取RVT墙顶面为斜线的构件Wall
        /// </summary>
        ///<param name="strGUID">
        ///传入Opening构件GUID
        ///</param>
        ///<returns>
        ///RVT构件
        ///</returns>
        public unsafe Element GetRvtWallByOpeningGuid(NativeString* strGUID)
        {
            string strGUIDTemp = null;
            Autodesk.Revit.DB.Element pRet = null;
            CCommonTools.GetInstance().LBIMStringToString(strGUID, ref strGUIDTemp);

            // TryGetValue checks and reads in one step; pRet stays null when the opening GUID has
            // no wall.
            if (m_mapOpeningtoRvtWall.TryGetValue(strGUIDTemp, out pRet))
            {
                return pRet;
            }
            return null;
        }

        /// <summary>
        /// 求比较值中最小的一个
        /// </summary>
        private double GetMinValue(double dValue1, double dValue2, double dValue3)
        {
            // Ties keep the earlier value. For example, (3, 1, 2) gives 1 and (2, 2, 5) gives 2.
            double dRet = dValue1;
            if (dValue2 < dValue1)
            {
                dRet = dValue2;
            }
            if (dValue3 < dRet)
            {
                dRet = dValue3;
            }
            return dRet;
        }

        /// <summary>
        /// 墙: its first polyline is its path at its bottom (open, x, y, z, bulge in mm), its extrusion its height; the
        /// wall is made from that profile (CreateNonRectangularWall) with the wall type of its template, its base offset
        /// the lowest point of the path.
        /// </summary>
        public override unsafe bool RunAppDataMapping(bool bIsExported)
        {
            if (bIsExported)
                return false;
            // Each entry of the first polyline is one point; index 2 holds its height in mm, which
            // is read again below for the base offset.
            List<double[]> listPath = m_pcurComponent->Data.Polylines[0];
            double dBase = m_BotLevel.Elevation;
            // The top and bottom runs share the same plan points and differ only in elevation.
            // GetRange keeps the first Count − 1 curves, one per segment, so a 4-point path gives
            // 3 curves and anything past them is dropped.
            List<Curve> curveTopList = PolylineToCurves(listPath, dBase + GetExtrusion().Z).GetRange(0, listPath.Count - 1);
            List<Curve> curveBotList = PolylineToCurves(listPath, dBase).GetRange(0, listPath.Count - 1);
            // A missing wall type stops the mapping with a logged reason before any wall is made.
            WallType pWallType = GetWallType();
            if (null == pWallType)
            {
                m_strLogMsg = "未能创建构件,没有墙类型";
                return false;
            }
            // 0.0032808398950131 converts mm to feet. With point heights of 0, 150 and −300 mm,
            // the lowest, −300, gives a base offset of about −0.984 ft.
            return CreateNonRectangularWall(curveTopList, curveBotList, pWallType, listPath.Min(v => v[2]) * 0.0032808398950131);
        }

        // The wall type named after the template (family_type), else a copy of the document's first one with one
        // layer as thick as the template's 厚度 (mm).
        private unsafe WallType GetWallType()
        {
            Document pDocument = CRevitDataMgr.GetInstance().GetDBDocument();
            string strKey = GetFamilySymbolKey();
            WallType pWallType = CRevitDataMgr.GetInstance().FindElement(pDocument, typeof(WallType), strKey) as WallType;
            WallType pFirst = CRevitDataMgr.GetInstance().FindElement(pDocument, typeof(WallType), "") as WallType;
            // A type found under the template key is used as is. If there is none and no type to
            // copy from, null is returned for the caller to report.
            if (null != pWallType || null == pFirst)
            {
                return pWallType;
            }
            string strThick;
            m_pcurTemplateComponent->Data.Params.TryGetValue("厚度", out strThick);
            // InvariantCulture reads the 厚度 text with a dot as decimal separator on any locale.
            // For example, "200" becomes 200 × 0.0032808398950131 ≈ 0.656 ft.
            double dThick = Convert.ToDouble(strThick, System.Globalization.CultureInfo.InvariantCulture) * 0.0032808398950131;
            // The copy is named with the template key, so the next wall with the same template
            // finds it by the lookup above instead of copying again.
            pWallType = pFirst.Duplicate(strKey) as WallType;
            // The copied type's structure is replaced by one structural layer of that thickness,
            // with the material looked up from the component's code.
            pWallType.SetCompoundStructure(CompoundStructure.CreateSingleLayerCompoundStructure(MaterialFunctionAssignment.Structure, dThick, CRevitDataMgr.GetInstance().GetMaterialId(m_pcurComponent->Data.Code)));
            return pWallType;
        }

        /// <summary>
        /// 创建RVT构件墙（非矩形）
        /// </summary>
        /// <param name="curveTopList">墙顶面轮廓线.</param>
        /// <param name="curveBotList">墙底面轮廓线.</param>
        /// <param name="pWallType">The type of wall to create.</param>
        /// <param name="dOffSet">偏移值.</param>
        /// <returns>
        /// 是否创建成功
        /// </returns>
        private bool CreateNonRectangularWall(List<Curve> curveTopList, List<Curve> curveBotList, WallType pWallType, double dOffSet)
        {
            Document activeDoc = CRevitDataMgr.GetInstance().GetDBDocument();
            // Without a document nothing can be created, so false is returned without a log
            // message.
            if (null == activeDoc)
            {
                return false;
            }

            //求出左右两侧closeloop的边,连在一起
            int iTopCount = curveTopList.Count;
            int iBotCount = curveBotList.Count;
            XYZ topleft = curveTopList[0].GetEndPoint(0);
            XYZ botleft = curveBotList[0].GetEndPoint(0);
            // Coinciding top and bottom points mean zero height, so no vertical edge can be made
            // and the wall is refused with a logged message.
            if (topleft.IsAlmostEqualTo(botleft, CRevitDataMgr.GetInstance().GetServicesApplication().VertexTolerance))
            {
                m_strLogMsg = "未能创建构件,上下面高度错误";
                return false;
            }
            Curve leftCurve = Line.CreateBound(botleft, topleft);

            XYZ topright = curveTopList[iTopCount - 1].GetEndPoint(1);
            XYZ botright = curveBotList[iBotCount - 1].GetEndPoint(1);
            if (topright.IsAlmostEqualTo(botright, CRevitDataMgr.GetInstance().GetServicesApplication().VertexTolerance))
            {
                m_strLogMsg = "未能创建构件,上下面高度错误";
                return false;
            }
            Curve rightCurve = Line.CreateBound(topright, botright);

            // The left edge runs bottom to top and the right edge top to bottom. With the top run
            // forward and the bottom run reversed, each curve's end meets the next curve's start
            // and the profile closes.
            List<Curve> curveAll = new List<Curve>();
            curveAll.Add(leftCurve);
            foreach (Curve c in curveTopList)
            {
                curveAll.Add(c);
            }
            curveAll.Add(rightCurve);
            // Walking backwards and reversing each curve brings the bottom run from the right end
            // back to botleft, where the left edge began.
            for (int i = iBotCount - 1; i >= 0; i--)
            {
                curveAll.Add(curveBotList[i].CreateReversed());
            }

            Wall pRet = null;

            // A sub-transaction lets a failed creation be undone without ending the caller's open
            // transaction.
            using (SubTransaction st = new SubTransaction(activeDoc))
            {
                st.Start();

                try
                {
                    ViewDiscipline eViewDisci = CRevitDataMgr.GetInstance().GetActView().Discipline;
                    // The wall is created structural only when the active view's discipline is
                    // Structural; bFlipped 1 converts to true.
                    byte bFlipped = 0;
                    if (eViewDisci == ViewDiscipline.Structural)
                    {
                        bFlipped = 1;
                    }

                    pRet = Wall.Create(activeDoc, curveAll, pWallType.Id, m_BotLevel.Id, Convert.ToBoolean(bFlipped));
                    if (null != pRet)
                    {
                        // The base offset takes dOffSet, which the caller derives from the lowest
                        // path point.
                        pRet.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).Set(dOffSet);
                    }

                    //保存wall到map缓存
                    AddWallCache(pRet);
                    // The commit happens before the mapping relation and parameter values are
                    // written. Those calls sit outside the try, so an exception from them is
                    // neither rolled back nor caught here.
                    st.Commit();
                }
                catch (Exception e)
                {
                    // Rolling back removes the partly made wall; false is returned with the
                    // exception's message logged.
                    st.RollBack();
                    m_strLogMsg = "未能创建构件(" + e.Message + ")";
                    curveAll.Clear();
                    return false;
                }

                //添加映射关系
                AddParam(pRet, BuiltInCategory.OST_Walls);

                //赋值参数
                ModifyParamVal(pRet);

                curveAll.Clear();
            }
            // Reaching this point means the wall was committed; every failure path above returns
            // false instead.
            return true;
        }
    }
}
