/*
 * Provides the single shared mapper for fitting components. GetInstance creates it on first use,
 * ReleaseInstance disposes it and clears the reference, and the dispose chain is its only
 * override, so mapping behaves as CMappingComponentData defines it.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using LBNetProxyServerForTrans;
using Autodesk.Revit.DB;
using AppDataMapToRevit.UtilityTool;

namespace AppDataMapToRevit.MappingAppData
{
    class CMappingComponentFitting:CMappingComponentData
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        private CMappingComponentFitting()
        {
           
        }

        /// <summary>
        /// this class instance static private pointer 
        /// </summary>
        private static CMappingComponentFitting m_pMappingComponentFitting = null;

        /// <summary>
        /// 获取实例
        /// </summary>
        public static CMappingComponentFitting GetInstance()
        {
            // The mapper is created lazily, so it exists only once something asks for it.
            if (null == m_pMappingComponentFitting)
            {
                m_pMappingComponentFitting = new CMappingComponentFitting();
            }
            return m_pMappingComponentFitting;
        }

        /// <summary>
        /// 释放实例
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentFitting)
            {
                // The reference is cleared after disposal, so a later GetInstance returns a new
                // object instead of the disposed one.
                m_pMappingComponentFitting.Dispose();
                m_pMappingComponentFitting = null;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // This class's own cleanup is empty and runs first; the finally still hands the same
            // flag to the base class if it throws.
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
    }
}
