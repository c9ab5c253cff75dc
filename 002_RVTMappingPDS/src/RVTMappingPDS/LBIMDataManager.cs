/*
 * Holds one shared manager instance for the LBIM work data. The instance keeps native pointers to
 * the database manager and the model objects, the workspace and package paths, the template
 * project IDs, and the part-mode flag. GetInstancePtr creates it on first use. ReleaseInstance
 * disposes it and clears the static field, so the next GetInstancePtr call builds a new one.
 * sFloorInfo is a plain record of a floor's ID, name number and top and bottom values.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using LBIM.Interface;
using LBIMEXPIMP.Interface;
using RVTMappingPDS;

namespace RVTMappingPDS
{
    /// <summary>
    /// 楼层信息
    /// </summary>
    public class sFloorInfo
    {
        public string m_sID;
        public int m_iName;
        public double m_dTop;
        public double m_dBot;
    }

    public partial class CLBIMDataManager : IDisposable
    {
        /// <summary>
        /// 唯一的一个工作库对象管理类
        /// </summary>
        private static CLBIMDataManager m_pLBIMDataMgr = null;
        /// <summary>
        /// 数据库管理
        /// </summary>
        unsafe private CLBIMDBManager* m_pLBIMDBManager = null;
        /// <summary>
        /// LBIM模型对象指针
        /// </summary>
        unsafe private ILBIMProjectObject* m_pLBIMModelPtr = null;

        /// <summary>
        /// 模型对象指针
        /// </summary>
        unsafe private ILBIMRWProjectObject* m_pLBIMDBPtr = null;
        /// <summary>
        /// 工作空间路径
        /// </summary>
        private string m_strLBIMDataPath = null;
        /// <summary>
        /// 包路径
        /// </summary>
        private string m_strLBIMZipPath = null;

        /// <summary>
        /// 所有模板工程的ID
        /// </summary>
        private IList<string> m_listTemplateID = null;
        /// <summary>
        /// 是否是部品模式，true指是部品模式，false指是一般模式
        /// </summary>
        private bool m_bIsPart = false;
        /// <summary>
        /// 获取唯一实例
        /// </summary>
        /// <returns></returns>
        public static CLBIMDataManager GetInstancePtr()
        {
            if (null == m_pLBIMDataMgr)
            {
                // Created on the first call, and returned unchanged after that until
                // ReleaseInstance runs.
                m_pLBIMDataMgr = new CLBIMDataManager();
            }
            return m_pLBIMDataMgr;
        }

        /// <summary>
        /// 释放内存
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_pLBIMDataMgr)
            {
                // Disposal runs before the field is cleared, so the native data is released while
                // the instance is still reachable.
                m_pLBIMDataMgr.Dispose();
                m_pLBIMDataMgr = null;
            }

        }

        /// <summary>
        /// 获取模型
        /// </summary>
        /// <returns></returns>
        unsafe public ILBIMProjectObject* GetLBIMModelPtr()
        {
            // Returns the raw pointer, which is null just after construction.
            return m_pLBIMModelPtr;
        }
        /// <summary>
        /// 设置部品模式
        /// </summary>
        /// <param name="bPart">true部品转化为包ZIP模式，false为一般转化模式</param>
        public void SetPartMode(bool bPart)
        {
            // This only stores the flag and does not change data that has already been built.
            m_bIsPart = bPart;
        }

        /// <summary>
        /// 获取部品模式
        /// </summary>
        /// <returns>true部品转化为包ZIP模式，false为一般转化模式</returns>
        public bool GetPartMode()
        {
            return m_bIsPart;
        }
      
        /// <summary>
        /// 构造函数
        /// </summary>
        unsafe protected CLBIMDataManager()
        {
            m_pLBIMDBManager = null;
            m_pLBIMModelPtr = null;
            m_pLBIMDBPtr = null;
            // 初始化路径信息
            m_strLBIMDataPath = null;
            m_strLBIMZipPath = null;
            m_bIsPart = false;
            // The template list starts empty rather than null, so later code can add to it without
            // a check.
            m_listTemplateID = new List<string>();
        }
    }
    #region 实现IDisposable接口
    public partial class CLBIMDataManager : IDisposable
    {
        /// <summary>
        /// 显式调用析构函数
        /// </summary>
        private void _Dispose()
        {
            HandleDispose();
        }

        /// <summary>
        /// 隐式调用析构函数
        /// </summary>
        private void HandleDispose()
        {
            // 释放托管资源
            IDisposable pTemplateID = m_listTemplateID as IDisposable;
            // The List<string> created by the constructor does not implement IDisposable, so for
            // that list the cast gives null and this block is skipped.
            if (null != pTemplateID)
            {
                pTemplateID.Dispose();
            }
            // 释放非托管资源
            ReleaseLBIMData();
        }

        /// <summary>
        /// 释放工程，每次生成后需要手动释放
        /// </summary>
        /// <param name="disposing"></param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches end in HandleDispose, so the template list and ReleaseLBIMData are
            // handled the same way on either path.
            if (true == disposing)
            {
                // 释放托管资源
                _Dispose();
            }
            else
            {
                HandleDispose();
            }
        }

        /// <summary>
        /// 显式调用析构函数
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Called after disposal so that the same cleanup does not run again in a finalizer.
            GC.SuppressFinalize(this);
        }
    }
    #endregion
}
