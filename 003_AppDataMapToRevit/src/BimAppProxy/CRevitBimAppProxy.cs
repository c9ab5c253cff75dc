/*
 * Holds the module-interface pointer, a check flag and the lbim path for a Revit-side wrapper, and
 * releases them through the standard dispose pattern.
 */
using System;
using Autodesk.Revit.DB;

namespace AppDataMapToRevit.BimAppProxy
{
    //这不是真正的Proxy代理模式,因为它需要进行额外的MAP处理
    //处理
    public partial class CRevitBimAppProxy:IDisposable
    {
        // 检查是否是产权接口保存的lbim
        private bool m_bCheck;

        // 模块接口
        private unsafe IMemModule* m_pMemModule;

        /// <summary>
        /// UnCloudCheck接口中lbim文件的路径
        /// 主要用于BimLink,HSProject,BimProject三个模块中加载和卸载加载文件的接口中.
        /// 完成替换复制lbim路径到产权数据文件保存目录的功能,以便运行产权接口.
        /// </summary>
        private string m_UnCloudCheckLbimFilePath;

        public unsafe CRevitBimAppProxy()
        {
            // Starts unchecked, with the module interface and both lbim path accessors null.
            m_bCheck = false;
            m_pMemModule = null;

            m_pSetLbimFilePath = null;
            m_pGetLbimFilePath = null;
        }

        #region "IDisposable 函数"
        ~CRevitBimAppProxy()
        { Dispose(false); }

        /// <summary>
        /// The finalizer path (bDisposing false) does nothing, so OnDispose cleanup runs only when
        /// Dispose() is called explicitly.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
                OnDispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
