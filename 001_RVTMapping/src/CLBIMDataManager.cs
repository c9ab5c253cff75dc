/*
 * Holds the shared LBIM-side conversion state behind a lazily created singleton: floor records,
 * valve-to-curve links, system codes per domain and steel template component pointers keyed by
 * name. Floor lookups compare elevations against m_listFloorInfo in its stored order, with a fixed
 * 0.05 tolerance. GetFloor can also pick m_1FloorInfo for elevations between the level stored by
 * SetRVTFloorInfo and that floor's bottom. GetFloors falls back to GetFloor for spans too short to
 * cross floors. Dispose, in the lifetime part, releases the RENLEVO data and empties the floor
 * list, and ReleaseInstance drops the singleton so the next GetInstancePtr builds a fresh one.
 */
using System;
using System.Collections.Generic;
using LBIM.Interface;
using LBIM.Product;
using LBIMEXPIMP.Interface;

namespace RVTMapping
{
    public partial class CLBIMDataManager : IDisposable
    {
        // 单例对象
        static CLBIMDataManager m_pRENLEVODataMgr = null;

        // LBIM数据库
        unsafe CLBIMDBManager* m_pLBIMDBManager = null;
        unsafe ILBIMProjectObject* m_pRENLEVOModelPtr = null;
        unsafe ILBIMRWProjectObject* m_pLBIMDBPtr = null;
        string m_strRENLEVODataPath = null;

        // 临时存储的室外地坪和楼层号
        double m_dShiWaiDiPing = 0;
        /// <summary>
        /// SetRVTFloorInfo stores the caller's dictionary itself, not a copy, so later changes the
        /// caller makes show through here.
        /// </summary>
        Dictionary<int, KeyValuePair<double, double>> m_dictRVTFloor = null;//室内楼层高度
        // 基础层数据：室外地坪为上面基础层底面
        sFloorInfo m_BaseFloorInfo = null;
        // 1停止数据：为0停止和基础层之间
        sFloorInfo m_1FloorInfo = null;
        // 楼层数据
        readonly List<sFloorInfo> m_listFloorInfo = new List<sFloorInfo>();

        // 阀门关联构件关系
        readonly Dictionary<string, sValveRelCurveInfo> m_dictValveRelCurveInfo = new Dictionary<string, sValveRelCurveInfo>();

        //系统分类 专业枚举（ELBIMDomainType） - 系统分类编码
        readonly Dictionary<int, List<string>> m_dictSystemNumber = new Dictionary<int, List<string>>();

        //钢结构型钢产品
        readonly Dictionary<string, ulong> m_dictSteelTComponent = new Dictionary<string, ulong>(); 

        /// <summary>
        /// 生产单例
        /// </summary>
        public static CLBIMDataManager GetInstancePtr()
        {
            // The instance is created on first request; after ReleaseInstance clears the field,
            // the next call builds a new, empty manager.
            if (null == m_pRENLEVODataMgr)
            {
                m_pRENLEVODataMgr = new CLBIMDataManager();
            }
            return m_pRENLEVODataMgr;
        }
        /// <summary>
        /// 释放单例
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_pRENLEVODataMgr)
            {
                m_pRENLEVODataMgr.Dispose();
                // The field is cleared after Dispose so GetInstancePtr never hands back the
                // released instance.
                m_pRENLEVODataMgr = null;
            }
        }

        /// <summary>
        /// 获取LBIM模型指针
        /// </summary>
        public unsafe ILBIMProjectObject* GetRENLEVOModelPtr()
        {
            return m_pRENLEVOModelPtr;
        }
        /// <summary>
        /// 设置室外地坪标高
        /// </summary>
        public void SetRVTFloorInfo(double dOuterLevel, Dictionary<int, KeyValuePair<double, double>> dictRVTFloor)
        {
            m_dShiWaiDiPing = dOuterLevel;
            m_dictRVTFloor = dictRVTFloor;
        }

        /// <summary>
        /// 通过标高获取楼层
        /// bPriorityBottom为true时，优先取标高下方的楼层；为false时，优先取标高上方的楼层
        /// bJudgeShiWaiDiPing为true时判断室外地坪标高，否则不判断
        /// </summary>
        public bool GetFloor(double dElevation, bool bPriorityBottom, bool bJudgeShiWaiDiPing, ref sFloorInfo pFloor)
        {
            sFloorInfo pFloorInfo;
            int iCount, iIndex;
            sFloorInfo pTempFloor = m_1FloorInfo;
            // This check runs only when m_1FloorInfo is set and bJudgeShiWaiDiPing is true. A
            // match here can still be replaced by a hit in the loop below, because that loop
            // assigns pFloor on every match.
            if (pTempFloor != null && bJudgeShiWaiDiPing)
            {
                if (bPriorityBottom)
                {
                    if (dElevation > m_dShiWaiDiPing + 0.05 && dElevation <= pTempFloor.m_dBot + 0.05)
                    {
                        pFloor = pTempFloor;
                    }
                }
                else
                {
                    if (dElevation >= m_dShiWaiDiPing - 0.05 && dElevation < pTempFloor.m_dBot - 0.05)
                    {
                        pFloor = pTempFloor;
                    }
                }
            }
            // 根据标高比对官方楼层找楼层
            iCount = m_listFloorInfo.Count;
            // The loop never breaks, so when ranges overlap within the tolerance the last matching
            // floor wins. Index 0 also catches elevations below its bottom, and the last index
            // catches those above its top. Example with floors [0,3] and [3,6]: elevation 3.0 with
            // bPriorityBottom true matches only [0,3] (0.05 < 3.0 <= 3.05). With false it matches
            // only [3,6] (2.95 <= 3.0 < 5.95).
            for (iIndex = 0; iIndex < iCount; iIndex++)
            {
                pFloorInfo = m_listFloorInfo[iIndex];
                if (bPriorityBottom)
                {
                    if (iIndex == 0 && dElevation <= (pFloorInfo.m_dBot + 0.05))
                    {
                        pFloor = pFloorInfo;
                    }
                    if (iIndex == iCount - 1 && dElevation > (pFloorInfo.m_dTop + 0.05))
                    {
                        pFloor = pFloorInfo;
                    }
                    if (dElevation > (pFloorInfo.m_dBot + 0.05) && dElevation <= (pFloorInfo.m_dTop + 0.05))
                    {
                        pFloor = pFloorInfo;
                    }
                }
                else
                {
                    if (iIndex == 0 && dElevation < (pFloorInfo.m_dBot - 0.05))
                    {
                        pFloor = pFloorInfo;
                    }
                    if (iIndex == iCount - 1 && dElevation >= (pFloorInfo.m_dTop - 0.05))
                    {
                        pFloor = pFloorInfo;
                    }
                    if (dElevation >= (pFloorInfo.m_dBot - 0.05) && dElevation < (pFloorInfo.m_dTop - 0.05))
                    {
                        pFloor = pFloorInfo;
                    }
                }
            }
            // pFloor is assigned only on a match, so when nothing matches it keeps the caller's
            // value and the result tests that value.
            return (null != pFloor);
        }
        /// <summary>
        /// 通过高度获取范围内的楼层
        /// </summary>
        public bool GetFloors(double dBotElevation, double dTopElevation, double dOffset, List<sFloorInfo> listFloors)
        {
            int iIndex;
            sFloorInfo pFloorInfo;
            int iCount;
            sFloorInfo Tempdata = null;
            listFloors.Clear();
            Tempdata = null;
            // A span shorter than 0.05, or an inverted one, resolves to a single floor by looking
            // up the bottom elevation with upward priority and no outdoor-level check.
            if (dBotElevation - dTopElevation > -0.05)
            {
                if (!GetFloor(dBotElevation, false, false, ref Tempdata))
                {
                    return (false);
                }
                listFloors.Add(Tempdata);
                return (true);
            }

            iCount = m_listFloorInfo.Count;
            for (iIndex = 0; iIndex < iCount; iIndex++)
            {
                pFloorInfo = m_listFloorInfo[iIndex];

                double topHeight = pFloorInfo.m_dTop;
                // Tempdata doubles as a started flag. It stays null until the first floor whose
                // top, less dOffset and 0.05, lies above dBotElevation; every later floor is then
                // added until one whose top plus dOffset and 0.05 reaches dTopElevation. Example
                // with floors [0,3], [3,6], [6,9], dOffset 0 and span 1 to 7: [0,3] starts the
                // run, [3,6] is added, and [6,9] is added and ends the loop.
                if (null == Tempdata)
                {
                    // If no floor has started the run by the last index, that last floor is added
                    // on its own.
                    if (iIndex == iCount - 1)
                    {
                        listFloors.Add(pFloorInfo);
                        break;
                    }
                    if (dBotElevation < (topHeight - dOffset - 0.05))
                    {
                        Tempdata = pFloorInfo;
                        listFloors.Add(pFloorInfo);
                        if (dTopElevation <= (dOffset + 0.05 + topHeight))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    listFloors.Add(pFloorInfo);
                    if (iIndex == iCount - 1 || dTopElevation <= (dOffset + 0.05 + topHeight))
                    {
                        break;
                    }
                }
            }

            return (listFloors.Count != 0);
        }
        /// <summary>
        /// 通过ID获取楼层
        /// </summary>
        public bool GetFloorById(string strFloorId, ref sFloorInfo pFloor)
        {
            int iIndex;
            sFloorInfo pFloorInfo;
            int iCount;
            iCount = m_listFloorInfo.Count;
            for (iIndex = 0; iIndex < iCount; iIndex++)
            {
                pFloorInfo = m_listFloorInfo[iIndex];
                // Plain string equality, so IDs match case-sensitively and the first floor with
                // that ID is returned.
                if (strFloorId == pFloorInfo.m_sID)
                {
                    pFloor = pFloorInfo;
                    return true;
                }
            }
            return (false);
        }
        /// <summary>
        /// 获取基础层
        /// </summary>
        public sFloorInfo GetBaseFloor()
        {
            return (m_BaseFloorInfo);
        }

        /// <summary>
        /// 是否管阀关系存在
        /// </summary>
        public bool IsRelValveExist(string strValveId)
        {
            return m_dictValveRelCurveInfo.ContainsKey(strValveId);
        }
        /// <summary>
        /// 添加管阀关系
        /// </summary>
        public void AddValveRelCurveInfo(string strValveId, sValveRelCurveInfo pRelCurveInfo)
        {
            // The first relation stored for a valve ID is kept; later adds for the same ID are
            // ignored.
            if (!m_dictValveRelCurveInfo.ContainsKey(strValveId))
            {
                m_dictValveRelCurveInfo.Add(strValveId, pRelCurveInfo);
            }
        }
        public bool GetValveRelCurveInfo(string strValveId, ref sValveRelCurveInfo pRelCurveInfo)
        {
            if (m_dictValveRelCurveInfo.ContainsKey(strValveId))
            {
                sValveRelCurveInfo pValveRelCurveInfo = m_dictValveRelCurveInfo[strValveId];
                pRelCurveInfo = pValveRelCurveInfo;
                // A stored null relation is still passed back through the ref but is reported as
                // false.
                return (null != pValveRelCurveInfo);
            }
            return (false);
        }

        /// <summary>
        /// 添加系统分类编码
        /// </summary>
        public void AddSystemCode(int eDomain, string strSystemCode)
        {
            // Each domain key gets its own list, and a code enters that list only once, so
            // repeating the same pair changes nothing.
            if (m_dictSystemNumber.ContainsKey(eDomain))
            {
                List<string> listSystemCode = m_dictSystemNumber[eDomain];
                if (!listSystemCode.Contains(strSystemCode))
                {
                    listSystemCode.Add(strSystemCode);
                }
            }
            else
            {
                List<string> listSystemCode = new List<string>();
                listSystemCode.Add(strSystemCode);
                m_dictSystemNumber.Add(eDomain, listSystemCode);
            }
        }

        /// <summary>
        /// 添加钢结构节点
        /// </summary>
        public unsafe void AddSteelTComponent(string strName, CLBIMTemplateComponent* pTComp)
        {
            // The pointer is kept as a ulong because C# does not allow pointer types as generic
            // type arguments. The first pointer registered under a name is kept.
            if (!m_dictSteelTComponent.ContainsKey(strName))
            {
                m_dictSteelTComponent[strName] = (ulong)pTComp;
            }
        }
        /// <summary>
        /// 获取钢结构节点
        /// </summary>
        public unsafe CLBIMTemplateComponent* GetSteelTComponent(string strName)
        {
            if (m_dictSteelTComponent.ContainsKey(strName))
            {
                return (CLBIMTemplateComponent*)m_dictSteelTComponent[strName];
            }
            // An unknown name yields a null pointer, which callers must check before
            // dereferencing.
            return (CLBIMTemplateComponent*)0;
        }
        /// <summary>
        /// 清理钢结构节点
        /// </summary>
        public void ClearSteelTComponentDic()
        {
            // Only the name-to-address map is emptied; the components those addresses refer to are
            // not touched.
            m_dictSteelTComponent.Clear();
        }
    }
}
