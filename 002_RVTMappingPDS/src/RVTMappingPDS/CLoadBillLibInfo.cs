using System;
using System.Collections.Generic;

namespace RVTMappingPDS
{
    /// <summary>
    /// 加载工程量清单库类
    /// </summary>
    // 定义工程量清单库类，实现IDisposable接口用于释放资源 
    public partial class CLoadBillLibInfo : IDisposable
    {
        //加载工程量清单库的统合类
        private unsafe LibraryVisitor.ICommonVisitor* m_pCommonVisitor;
        // 内存模块-用于加载工程量清单库
        private unsafe IMemModule* m_pModule;
        /// <summary>
        /// Null means no library is loaded; IsLibValid and the early return in InitializeLib both
        /// depend on this.
        /// </summary>
        private CBillDirectory m_pRoot;
        //工程量清单库中数据计数
        private int m_iKuNumOrderCount;
        //工程量清单库中估价码信息
        private Dictionary<string, SRvtBillData> m_mapBill;

        /// <summary>
        /// 构造函数
        /// </summary>
        public unsafe CLoadBillLibInfo()
        {
            // 初始化各成员变量
            // 初始化加载工程量清单库的统合类
            m_pCommonVisitor = null;
            // 初始化内存模块-用于加载工程量清单库
            m_pModule = null;
            // 初始化工程量清单库目录
            m_pRoot = null;
            // 初始化工程量清单库中数据计数
            m_iKuNumOrderCount = 0;
            // 初始化工程量清单库中估价码信息
            m_mapBill = null;
            // 加载内存模块
            LoadModule();
        }

        /// <summary>
        /// 初始化工程量清单库数据
        /// </summary>
        /// <param name="sLibPath">工程量清单库路径</param>
        /// <param name="bUpdata">是否更新数据</param>
        /// <returns>初始化是否成功</returns>
        public unsafe bool InitializeLib(NativeLayouts.NativeLbimString* sLibPath, bool bUpdata)
        {
            // 如果不需要更新且清单库目录不为空，则直接返回成功
            if (!bUpdata && m_pRoot != null)
            {
                // Without a requested update, an already loaded directory is kept and sLibPath is
                // not read again.
                return true;
            }

            // 清除工程量清单库目录
            ClearBillDirectory();

            // 初始化工程量清单库
            bool bResult = InitBillLib(sLibPath);

            // 如果初始化失败，则清除工程量清单库目录
            if (!bResult)
            {
                // 清除工程量清单库目录
                ClearBillDirectory();
            }

            // 返回初始化结果
            return bResult;
        }

        /// <summary>
        /// 工程量清单库是否有效
        /// </summary>
        /// <returns>有效为true，否则为false</returns>
        public bool IsLibValid()
        {
            // 如果工程量清单库目录为空，则直接返回false，否则返回true
            return m_pRoot != null;
        }

        /// <summary>
        /// 获取工程量清单库目录数据
        /// </summary>
        /// <returns>工程量清单库目录数据</returns>
        public CBillDirectory GetBillDirectory()
        {
            // 返回工程量清单库目录数据
            return m_pRoot;
        }

        /// <summary>
        /// 清除工程量清单库目录
        /// </summary>
        public void ClearBillDirectory()
        {
            // 保存当前的工程量清单库目录指针
            CBillDirectory pCurDir = m_pRoot;

            // 如果工程量清单库目录指针不为空，则置空目录
            if (null != pCurDir)
            {
                // Only the reference is dropped, so IsLibValid then reports false and the next
                // InitializeLib call reloads even when bUpdata is false.
                m_pRoot = null;
            }
        }

        //获取工程量清单库数据
        public Dictionary<string, SRvtBillData> GetBillData()
        {
            // Returns the map instance itself, so callers share it; the constructor leaves it
            // null.
            return m_mapBill;
        }

        /// <summary>
        /// The result reports whether strIndex is a key in m_mapBill; the record found is returned in sBillData.
        /// </summary>
        public bool GetBillByIndex(string strIndex, ref SRvtBillData sBillData)
        {
            if (m_mapBill.ContainsKey(strIndex))
            {
                sBillData = m_mapBill[strIndex];
                return true;
            }
            return false;
        }

        /// <summary>
        /// disposing is true only when called from Dispose(), so tzh runs only on explicit
        /// disposal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                tzh();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Keeps the garbage collector from finalizing this object once it has been disposed.
            GC.SuppressFinalize(this);
        }
    }
}
