using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using RVTMappingPDS;
using NativeLayouts;
using TordaTra;

namespace RVTMappingPDS
{
    unsafe partial class CLbgManager : IDisposable
    {
        ILBGIContext* m_pGIContext;
        string m_strlbgFilePath;
        string m_strlbgTempFilePath;
        // 零件
        TordaTra.CLBLGBlockSaver*     m_pLbgBlockSaver;
        LBSmartFormat.CLBFTFileOutStream* m_pOutStream;
        // 临时
        TordaTra.CLBLGBlockSaver* m_ptmpLbgBlockSaver;
        LBSmartFormat.CLBFTFileOutStream* m_ptmpOutStream;

        TordaTra.CLBLGBlockReader* m_ptmpLbgBlockReader;
        LBSmartFormat.CLBFTFileInStream* m_ptmpInStream;

        NativeLayouts.ach*                     m_mapLbgComp;//保存组件信息的map
        NativeLayouts.aci* m_listIdentificationGeos;//保存标识Geo的map
        NativeLayouts.aci* m_listAxisCompIds; //保存附加轴线id的map
        IList<string>                m_listDaLeis;
        IList<string>                m_listXiaoLeis;
        bool m_bExportMaterial = true; // 是否导出材质数据

        bool m_bOptimizedGraph = false; // 简化图元
               
        static CLbgManager m_pLBGMgr = null;
        
        /// <summary>
        /// Creates the shared instance on first use; after ReleaseInstance the next call builds a
        /// new one.
        /// </summary>
        public static CLbgManager GetInstancePtr()
        {
            if (null == m_pLBGMgr)
            {                 
                m_pLBGMgr = new CLbgManager();
            }
            return m_pLBGMgr;
        }
        
        public static void ReleaseInstance()
        {
            if (null != m_pLBGMgr)
            {
                m_pLBGMgr.Dispose();
                m_pLBGMgr = null;
            }
        }

        public void DeletetmpLbgData()
        {
            // File.Exists is false for a null or missing path, so this does not throw when nothing
            // was written.
            if(File.Exists(m_strlbgTempFilePath))
                File.Delete(m_strlbgTempFilePath);
        }

        public void AddComponentNode(TordaTra.SLBLGLbgComp* sComp, 
            LBIM.Product.CLBIMComponentElement* pComp, SCompInfo pCompInfo)
        {            
            // Parameters are updated before the write so the stored record carries them.
            UpdateLbgParam(pComp, pCompInfo, sComp);
            var bPartMode = CLBIMDataManager.GetInstancePtr().GetPartMode();
            // Part mode writes to the main store; any other mode goes to the temporary store.
            if (bPartMode)
            {
                Module1.twm(m_pLbgBlockSaver, sComp);
            }
            else
            {
                Module1.twm(m_ptmpLbgBlockSaver, sComp);
            }
        }
        public void AddIncludeBlockGeo(NativeLbimString* strId, GeoRecord* sSGeo)
        {
            // This always writes to the main store, whatever the part mode.
            Module1.twi(m_pLbgBlockSaver, strId, sSGeo);
        }

        public bool IsHaveIncludeBlockGe(NativeLbimString* strId)
        {
            return Module1.twh(m_pLbgBlockSaver, strId);
        }
        
        public void SetExportMaterial(bool bMat)
        {
           m_bExportMaterial = bMat;
        }

        public bool IsMaterialExported()
        {
           return m_bExportMaterial;
        }

        public void SetOptimizedGraph(bool bOptimized)
        {
            m_bOptimizedGraph = bOptimized;
        }

        public bool IsGraphOptimized()
        {
            return m_bOptimizedGraph;
        }

        public TordaTra.CLBLGBlockSaver* GetBlockSaver()
        {
            return m_pLbgBlockSaver;
        }

        /// <summary>
        /// Gives each non-empty major category a stable index in first-seen order, so "A", "B", "A"
        /// yields 0, 1, 0.
        /// </summary>
        public uint GetDaLeiOrder(NativeLbimString* strDaLei)
        {
            var sDaLei = CCommonTools.LBIMStringToString(strDaLei);
            if (!string.IsNullOrEmpty(sDaLei))
            {
                if (m_listDaLeis.Contains(sDaLei))
                    return (uint)m_listDaLeis.IndexOf(sDaLei);
                else
                {
                    m_listDaLeis.Add(sDaLei);
                    // The list only grows, so after Add the new entry's index is Count-1.
                    return (uint)m_listDaLeis.Count-1;//数量只会往下增长，不会往上减少,这里指针-1
                }
            }
            // A null or empty name yields 4294967295 and is never added to the list.
            return unchecked((uint)(-1));
        }

        /// <summary>
        /// Same indexing as the major categories, kept in a separate list, so each has its own
        /// numbering from 0.
        /// </summary>
        public uint GetXiaoLeiOrder(NativeLbimString* strXiaoLei)
        {
            var sXiaoLei = CCommonTools.LBIMStringToString(strXiaoLei);
            if (!string.IsNullOrEmpty(sXiaoLei))
            {
                if (m_listXiaoLeis.Contains(sXiaoLei))
                    return (uint)m_listXiaoLeis.IndexOf(sXiaoLei);
                else
                {
                    m_listXiaoLeis.Add(sXiaoLei);
                    return (uint)m_listXiaoLeis.Count-1;
                }
            }
            return unchecked((uint)(-1));
        }
        void DisposeResources()
        {
            this.tyz();
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool A_0)
        {
            // Both branches end in tyz.
            if (A_0)
                DisposeResources();//手动析构，需要处理归纳出来的unmanage和包含的manage资源
            else
            {
                tyz();//自动析构，释放本身unmanage资源
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
