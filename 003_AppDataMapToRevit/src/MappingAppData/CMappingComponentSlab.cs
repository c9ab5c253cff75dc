/*
 * Maps slab components in one of two ways, depending on whether the component names a host. An
 * unhosted slab becomes a structural Revit floor on the bottom level and is remembered under its
 * GUID. A hosted slab is recorded as a stSlabOpeningInfo against the floor already remembered for
 * its host GUID. The openings are handed out through GetSlabOpeningInfo, and GetManTangJiByGuid
 * provides the GUID-to-floor lookup. The host is looked up when the opening is mapped, so the host
 * must be mapped first or the opening's host is null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using LBNetProxyServerForTrans;
using Autodesk.Revit.DB;

namespace AppDataMapToRevit.MappingAppData
{
    /// <summary>
    /// 用于存储楼板开洞信息
    /// </summary>
    class stSlabOpeningInfo
    {
        /// <summary>
        /// This is the floor the opening belongs to. It is null when no floor was stored for the
        /// host GUID at mapping time.
        /// </summary>
        public Autodesk.Revit.DB.Element m_eleHost;
        public Autodesk.Revit.DB.CurveArray m_curveArrProfile;
        public Autodesk.Revit.DB.Level m_BotLevel;
        public Autodesk.Revit.DB.Level m_TopLevel;
        /// <summary>
        /// CMappingComponentSlab passes 0 here.
        /// </summary>
        public double m_dGongGao;

        public stSlabOpeningInfo(Autodesk.Revit.DB.Element eleHost, Autodesk.Revit.DB.CurveArray arrProfile, Autodesk.Revit.DB.Level botLevel, Autodesk.Revit.DB.Level topLevel, double dGongGao)
        {
            m_eleHost = eleHost;
            m_curveArrProfile = arrProfile;
            m_BotLevel = botLevel;
            m_TopLevel = topLevel;
            m_dGongGao = dGongGao;
        }

        /// <summary>
        /// Leaves every reference null and the value at 0.
        /// </summary>
        public stSlabOpeningInfo()
        {
            m_eleHost = null;
            m_curveArrProfile = null;
            m_BotLevel = null;
            m_TopLevel = null;
            m_dGongGao = 0;
        }
    }

    class CMappingComponentSlab : CMappingComponentData
    {
        /// <summary>
        /// 单体ID与SLAB构件的映射
        /// </summary>
        private readonly Dictionary<string, Autodesk.Revit.DB.Element> m_mapGuidManJi = new Dictionary<string, Autodesk.Revit.DB.Element>();

        /// <summary>
        /// 楼板开洞信息列表
        /// </summary>
        private System.Collections.Generic.List<stSlabOpeningInfo> m_dicOpeningInfo;

        /// <summary>
        /// 构造函数
        /// </summary>
        private CMappingComponentSlab()
        {

        }

        /// <summary>
        /// this class instance static private pointer 
        /// </summary>
        private static CMappingComponentSlab m_pMappingComponentSlab = null;

        /// <summary>
        /// 获取实例
        /// </summary>
        public static CMappingComponentSlab GetInstance()
        {
            if (null == m_pMappingComponentSlab)
            {
                m_pMappingComponentSlab = new CMappingComponentSlab();
            }
            return m_pMappingComponentSlab;
        }

        /// <summary>
        /// 释放实例
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentSlab)
            {
                // Disposal runs before the reference is cleared, so the next GetInstance starts
                // with an empty floor map and no opening list.
                m_pMappingComponentSlab.Dispose();
                m_pMappingComponentSlab = null;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // This class's own cleanup is empty; the finally still passes the flag on to the base
            // class.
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
        }

        private void DisposeUnmanaged()
        {
        }

        /// <summary>
        /// 板: its first polyline is its outline on the bottom level. A slab with a host is an opening in that slab
        /// (kept for ModifySlabOpeneingInstance); any other is a floor of the document's first floor type, kept under
        /// its GUID.
        /// </summary>
        public override unsafe bool RunAppDataMapping(bool bIsExported)
        {
            // Export is not supported, so false is returned and nothing is created or recorded.
            if (bIsExported)
                return false;
            LBIMKernel.LbimComponent pData = m_pcurComponent->Data;
            // A non-empty Host marks an opening in another slab rather than a slab of its own.
            if (!string.IsNullOrEmpty(pData.Host))
            {
                // The opening list is created on the first hosted slab and stays null until then.
                if (null == m_dicOpeningInfo)
                    m_dicOpeningInfo = new List<stSlabOpeningInfo>();
                // The host floor is looked up now, so a host mapped later is not found and this
                // record keeps a null host.
                m_dicOpeningInfo.Add(new stSlabOpeningInfo(GetManTangJiByGuid(pData.Host), GetPlanProfile(), m_BotLevel, m_TopLevel, 0));
                return true;
            }
            Document pDocument = AppDataMapToRevit.UtilityTool.CRevitDataMgr.GetInstance().GetDBDocument();
            // Every floor gets the type FindElement returns for FloorType with this key; the type
            // is not chosen per component.
            FloorType pFloorType = AppDataMapToRevit.UtilityTool.CRevitDataMgr.GetInstance().FindElement(pDocument, typeof(FloorType), "") as FloorType;
            // The true argument creates a structural floor on the bottom level.
            Floor pFloor = pDocument.Create.NewFloor(GetPlanProfile(), pFloorType, m_BotLevel, true);
            // Indexer assignment is used, so a second slab with the same GUID replaces the first
            // in the lookup.
            m_mapGuidManJi[pData.Guid] = pFloor;
            FinishInstance(pFloor);
            return true;
        }

        /// <summary>
        /// 获取楼板开洞信息
        /// </summary>
        ///<param name="dicOpeningInfo">
        /// 楼板开洞信息列表
        ///</param>
        public void GetSlabOpeningInfo(ref System.Collections.Generic.List<stSlabOpeningInfo> dicOpeningInfo)
        {
            // Assigns the stored list itself, not a copy, or null if no hosted slab was mapped.
            dicOpeningInfo = m_dicOpeningInfo;
        }

        /// <summary>
        /// 通过GUID获取RevitSLAB
        /// </summary>
        ///<param name="strManJiGuid">
        ///单体GUID
        ///</param>
        ///<returns>
        ///对应的SLAB
        ///</returns>
        public Element GetManTangJiByGuid(string strManJiGuid)
        {
            // Returns null for an unknown GUID instead of throwing. The key must not be null,
            // because Dictionary lookups reject a null key.
            if (m_mapGuidManJi.ContainsKey(strManJiGuid))
            {
                return m_mapGuidManJi[strManJiGuid];
            }
            return null;
        }
    }
}
