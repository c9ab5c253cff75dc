/*
 * Clears the cached Revit-side state when the singleton is disposed: plan views, family documents,
 * deduction lists, XML data and the exported-component IDs. A later instance therefore starts
 * empty.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RVTMapping
{
    //数据清理
    public partial class CRVTDataManager
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        private CRVTDataManager()
        {
        }

        /// <summary>
        /// 数据清理处理
        /// </summary>
        protected void ReleaseData()
        {
            // 标高视口
            m_listViewPlan.Clear();
            m_dicEditFamilyDoc.Clear();
            // 过滤属性
            m_listDeductionID.Clear();
            m_listDeductGenModel.Clear();

            IDisposable pARCCategoryEnum = m_dictXMLARCCategoryEnum as IDisposable;
            if (null != pARCCategoryEnum)
            {
                pARCCategoryEnum.Dispose();
            }
            IDisposable pMEPCategoryEnum = m_dictXMLMEPCategoryEnum as IDisposable;
            if (null != pMEPCategoryEnum)
            {
                pMEPCategoryEnum.Dispose();
            }
            // 释放XML数据
            ReleaseXMLData();

            // 清理构件列表
            m_listCompsIds.Clear();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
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
            // Both branches of Dispose(bool) run ReleaseData; SuppressFinalize then tells the
            // runtime no finalization pass is needed for this object.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
