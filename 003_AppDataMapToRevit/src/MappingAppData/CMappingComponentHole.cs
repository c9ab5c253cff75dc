/*
 * Records 井坑 cut-outs instead of creating Revit elements. Each mapped component becomes a
 * stJinKengInfo holding its plan profile, bottom and top levels and host GUID, appended to a list
 * the shared mapper keeps. GetSlabJinKengInfo hands that list out for later use, so every 井坑 must
 * be mapped before the list is read. Disposing the mapper empties the list and drops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using LBNetProxyServerForTrans;
using Autodesk.Revit.DB;

namespace AppDataMapToRevit.MappingAppData
{
    /// <summary>
    /// 用于存储楼板开槽信息
    /// </summary>
    class stJinKengInfo
    {
        public Autodesk.Revit.DB.CurveArray m_curveArrProfile;
        public Autodesk.Revit.DB.Level m_BotLevel;
        public Autodesk.Revit.DB.Level m_TopLevel;
        /// <summary>
        /// These are host GUIDs, kept free of duplicates by AddMj.
        /// </summary>
        public List<string> m_listMJGuid;

        public stJinKengInfo(Autodesk.Revit.DB.CurveArray arrProfile, Autodesk.Revit.DB.Level botLevel, Autodesk.Revit.DB.Level topLevel)
        {
            m_curveArrProfile = arrProfile;
            m_BotLevel = botLevel;
            m_TopLevel = topLevel;
            m_listMJGuid = new List<string>();
        }

        /// <summary>
        /// This constructor leaves every field null, including the GUID list, so AddMj may only be
        /// called on records built with the three-argument constructor.
        /// </summary>
        public stJinKengInfo()
        {
            m_curveArrProfile = null;
            m_BotLevel = null;
            m_TopLevel = null;
            m_listMJGuid = null;
        }

        public void AddMj(string sMjGuid)
        {
            // A GUID already present is ignored, so adding the same host twice leaves one entry.
            if (m_listMJGuid.Contains(sMjGuid))
            {
                return;
            }
            m_listMJGuid.Add(sMjGuid);
        }
    }

    class CMappingComponentHole : CMappingComponentData
    {
        /// <summary>
        /// /槽于楼板开洞信息列表
        /// </summary>
        private System.Collections.Generic.List<stJinKengInfo> m_listJinKengInfo;
        
        /// <summary>
        /// 构造函数
        /// </summary>
        private CMappingComponentHole()
        {
            // The list stays null until the first component is mapped, so a caller can receive
            // null when there were none.
            m_listJinKengInfo = null;
        }

        /// <summary>
        /// this class instance static private pointer 
        /// </summary>
        private static CMappingComponentHole m_pMappingComponentHole = null;

        /// <summary>
        /// 获取实例
        /// </summary>
        public static CMappingComponentHole GetInstance()
        {
            if (null == m_pMappingComponentHole)
            {
                m_pMappingComponentHole = new CMappingComponentHole();
            }
            return m_pMappingComponentHole;
        }

        /// <summary>
        /// 释放实例
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentHole)
            {
                m_pMappingComponentHole.Dispose();
                m_pMappingComponentHole = null;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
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
            // Managed disposal reuses the unmanaged path, so either flag ends with the list
            // emptied and set to null.
            DisposeUnmanaged();
        }

        private void DisposeUnmanaged()
        {
            if (null != m_listJinKengInfo)
            {
                // Clearing empties the same list object GetSlabJinKengInfo handed out, so callers
                // still holding it see it empty after the mapper is released.
                m_listJinKengInfo.Clear();
                IDisposable disposable = (object)m_listJinKengInfo as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                m_listJinKengInfo = null;
            }
        }

        /// <summary>
        /// 井坑: its first polyline is its outline on the bottom level, cut by ModifyJinKengInstance into the 满堂基 slab
        /// of its host GUID.
        /// </summary>
        public override unsafe bool RunAppDataMapping(bool bIsExported)
        {
            // Export is not supported; nothing is recorded and false is returned.
            if (bIsExported)
                return false;
            stJinKengInfo pInfo = new stJinKengInfo(GetPlanProfile(), m_BotLevel, m_TopLevel);
            // Only the host GUID is stored here; matching it to a Revit slab is left to whoever
            // reads the list.
            pInfo.AddMj(m_pcurComponent->Data.Host);
            if (null == m_listJinKengInfo)
                m_listJinKengInfo = new List<stJinKengInfo>();
            m_listJinKengInfo.Add(pInfo);
            return true;
        }

        /// <summary>
        /// 获取楼板开洞信息
        /// </summary>
        ///<param name="listJKengInfo">
        /// 楼板开洞信息列表
        ///</param>
        public void GetSlabJinKengInfo(ref System.Collections.Generic.List<stJinKengInfo> listJKengInfo)
        {
            // Hands out the stored list itself, not a copy, or null if nothing was mapped. Changes
            // the caller makes show up in the mapper too.
            listJKengInfo = m_listJinKengInfo;
        }
    }
}
