using System;
using System.Collections.Generic;
using System.Diagnostics;//{Debug::Assert}
using System.IO;//{StreamReader/StreamWriter::Close}
using System.Text.RegularExpressions; //Regex

//@ other
using Autodesk.Revit;
using Autodesk.Revit.DB;
using LBIM.Interface;

using LBIMEXPIMP.Interface;
using RVTMappingPDS;

namespace RVTMappingPDS
{
    /// <summary>
    /// 工料表信息
    /// </summary>
    public class SLBTJChapterInfo
    {
        public SLBTJChapterInfo()
        {
            // Both fields start as empty strings, never null, so callers can read them without a
            // null check.
            strChapterName = strOrderID = "";
        }
        /// <summary>
        /// 名字
        /// </summary>
        public string strChapterName;
        /// <summary>
        /// ID
        /// </summary>
        public string strOrderID;
    };
    /// <summary>
    /// 单项的值
    /// </summary>
    public class SBillItemValue
    {
        public SBillItemValue()
        {
            // A value is not the key value unless a caller marks it.
            m_strValue = "";
            m_bKeyTypeValue = false;
        }
        /// <summary>
        /// 值
        /// </summary>
        public string m_strValue;
        /// <summary>
        /// 是否是主值
        /// </summary>
        public bool m_bKeyTypeValue;
    };


    /// <summary>
    /// 工料特征
    /// </summary>
    public class SBillItemCharacteristic
    {
        /// <summary>
        /// 特征项的名字
        /// </summary>
        public string m_strName = "";
        /// <summary>
        /// 默认值
        /// </summary>
        public SBillItemValue m_sDefaultValue = new SBillItemValue();
        /// <summary>
        /// 值，至少包含一条
        /// </summary>
        public List<SBillItemValue> m_vProp = new List<SBillItemValue>();
    };

    /// <summary>
    /// 工料单项定额数据
    /// </summary>
    public class SRvtBillData : IDisposable
    {
        /// <summary>
        /// 本地的序号
        /// </summary>
        public string m_strIndex;
        /// <summary>
        /// 定额名
        /// </summary>
        public string m_strName;
        /// <summary>
        /// 定额单位名
        /// </summary>
        public string m_strUnit;
        public string m_strCalItem;
        public int m_nId;
        public string m_strTrait;
        /// <summary>
        /// 几个工料特征
        /// </summary>
        public List<SBillItemCharacteristic> m_vItem;

        /// <summary>
        /// 父节点指针，从属关系，这个指针函数内部自动维护
        /// 外部尽量不要修改它。
        /// </summary>
        public CBillDirectory m_pParent;
        
        public SRvtBillData()
        {
            // Empty strings make IsDataValid return false until index, name and unit are all
            // filled.
            m_strIndex = m_strName = m_strUnit  = m_strCalItem = "";
            m_nId = 0;
            m_vItem = new List<SBillItemCharacteristic>();
        }
        /// <summary>
        /// 数据是否是有效，只判断几个最基本的数据，不判断几个属性是否为空
        /// </summary>
        /// <returns>true有效，false无效</returns>
        public bool IsDataValid()
        {
            // Only index, name and unit are required; the characteristic list may be empty and
            // still count as valid.
            if (!string.IsNullOrEmpty(m_strIndex) && !string.IsNullOrEmpty(m_strName) && !string.IsNullOrEmpty(m_strUnit))
                return true;
            return false;
        }
        /// <summary>
        /// 释放
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }
        /// <summary>
        /// 显式调用析构函数
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// 工料项目章节
    /// </summary>
    public class CBillDirectory : IDisposable
    {
        /// <summary>
        /// 章节的名
        /// </summary>
        SLBTJChapterInfo m_ChapterInfo;
        /// <summary>
        /// 章节的ID，也是序号唯一码
        /// </summary>
        int m_nDirId;
        /// <summary>
        /// 章节的深度值
        /// </summary>
        int m_nDepth;
        /// <summary>
        /// 如果这个目录里面是定额数据
        /// </summary>
        List<SRvtBillData> m_vData;
        /// <summary>
        /// 如果这个目录是章节，则表示章节包含的下级章节
        /// </summary>
        List<CBillDirectory> m_vChild;
        /// <summary>
        /// 是否是官方的工料库
        /// </summary>
        bool m_bSys;
        /// <summary>
        /// 父章节
        /// </summary>
        CBillDirectory m_pParent;

        /// <summary>
        /// 初始化这个工程章节
        /// </summary>
        /// <param name="strName">章节名</param>
        /// <param name="strCode">章节序号</param>
        /// <param name="nDirId">章节索引</param>
        public CBillDirectory(string strName, string strCode, int nDirId)
        {
            // The directory ID is what GetChapterById matches on, so IDs should be unique within
            // one tree.
            m_nDirId = nDirId;
            // A new chapter is a root at depth 0 until AddChild attaches it and sets its depth.
            m_nDepth = 0;
            m_vData = new List<SRvtBillData>();
            m_vChild = new List<CBillDirectory>();
            m_pParent = null;
            m_ChapterInfo = new SLBTJChapterInfo();
            m_ChapterInfo.strOrderID = strCode;
            m_ChapterInfo.strChapterName = strName;
        }
        private void CleanData()
        {

        }
        /// <summary>
        /// 追加一条数据
        /// </summary>
        /// <param name="pData"></param>
        public void AddData(SRvtBillData pData)
        {
            if (null != pData)
            {
                // Null items are silently ignored rather than stored.
                m_vData.Add(pData);
            }
        }
        /// <summary>
        /// 追加一个章节
        /// </summary>
        /// <param name="p"></param>
        public void AddChild(CBillDirectory p)
        {
            if (null != p)
            {
                m_vChild.Add(p);
                // Parent and depth are set here only; moving a chapter by editing the returned
                // child list leaves them stale.
                p.m_pParent = this;
                // Depth is taken from the parent at attach time, so grandchildren added earlier
                // keep their old depth if a subtree is attached later.
                p.m_nDepth = this.m_nDepth + 1;
            }
        }
        /// <summary>
        /// 获取章节里面的定额集合
        /// </summary>
        /// <returns></returns>
        public List<SRvtBillData> GetQuota()
        {
            // Returns the live list, so changes made by callers alter this chapter directly.
            return m_vData;
        }
        /// <summary>
        /// 获取章节里面子章节
        /// </summary>
        /// <returns></returns>
        public List<CBillDirectory> GetChildChapter()
        {
            return m_vChild;
        }
        /// <summary>
        /// 获取父章节（修改的话需要自己负责）
        /// </summary>
        /// <returns></returns>
        public CBillDirectory GetParentChapter()
        {
            return m_pParent;
        }
        /// <summary>
        /// 获取章节的信息
        /// </summary>
        /// <returns></returns>
        public SLBTJChapterInfo GetChapterInfo()
        {
            return m_ChapterInfo;
        }
        /// <summary>
        /// 获取章节的Dir的ID
        /// </summary>
        /// <returns></returns>
        public int GetChapterDirId()
        {
            return m_nDirId;
        }
        /// <summary>
        /// 获取章节的深度
        /// </summary>
        /// <returns></returns>
        public int GetChapterDirDepth()
        {
            return m_nDepth;
        }
        /// <summary>
        /// 判定是否是系统工料库
        /// </summary>
        /// <returns></returns>
        public bool IsSystemLib()
        {
            return m_bSys;
        }
        /// <summary>
        /// 根据ID获取章节
        /// </summary>
        /// <returns></returns>
        public CBillDirectory GetChapterById(int nId)
        {
            CBillDirectory pTemp = null;
            // Depth-first search that checks this node before its children; the first match in
            // tree order wins if IDs repeat.
            if (this.m_nDirId == nId)
            {
                return this;
            }
            foreach (CBillDirectory pChapter in m_vChild)
            {
                pTemp = pChapter.GetChapterById(nId);
                if (null != pTemp)
                {
                    return pTemp;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取深度不大于指定深度的上级章节信息
        /// </summary>
        /// <param name="nDepth"></param>
        /// <returns></returns>
        public SLBTJChapterInfo GetChapterName(int nDepth)
        {
            // Walks up until it reaches an ancestor at or above the given depth; for example with
            // depth 1, a chapter at depth 3 returns its grandparent's info.
            if (this.m_nDepth <= nDepth)
            {
                return this.m_ChapterInfo;
            }
            if (null != m_pParent)
            {
                return m_pParent.GetChapterName(nDepth);
            }
            // Past the root with no match, an empty info with blank name and ID is returned
            // instead of null.
            return new SLBTJChapterInfo();
        }
        /// <summary>
        /// 释放
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CleanData();
            }
        }
        /// <summary>
        /// 显式调用析构函数
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
