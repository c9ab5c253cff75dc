using System;
using LBIM.Interface;
using LBIMEXPIMP.Interface;

namespace RVTMapping
{
    //数据清理
    public partial class CLBIMDataManager : IDisposable
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        protected unsafe CLBIMDataManager()
        {
            // LBIM数据
            m_pLBIMDBManager = (CLBIMDBManager*)0;
            m_pRENLEVOModelPtr = (ILBIMProjectObject*)0;
            m_pLBIMDBPtr = (ILBIMRWProjectObject*)0;
            m_strRENLEVODataPath = null;

            // 存储后续需要用到的数据
            m_dShiWaiDiPing = 0.0;
        }

        /// <summary>
        /// 数据清理处理
        /// </summary>
        protected void ReleaseData()
        {
            // RENLEVO data is released before the floor list is cleared.
            ReleaseRENLEVOData();
            m_listFloorInfo.Clear();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            // Both branches run the same cleanup, whatever the value of bDisposing.
            if (bDisposing)
            {// 手动调用，释放所有相关资源
                ReleaseData();
            }
            else
            {// 自动调用，释放不能释放的托管资源
                ReleaseData();
            }
        }
        /// <summary>
        /// 释放方法via IDisposable辅助方法1
        /// </summary>
        public void Dispose()
        {// 调用Dispose(true) 和自动回收外部资源
            this.Dispose(true);
            // Cleanup has already run, so finalization is skipped.
            GC.SuppressFinalize(this);
        }
    }
}
