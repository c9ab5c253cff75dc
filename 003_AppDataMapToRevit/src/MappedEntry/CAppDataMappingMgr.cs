/*
 * Bridges mapped component data into a Revit document. The constructor touches the director and
 * mapping-data factory singletons. Floor and export-type settings are forwarded to the mapping
 * project data and the Revit data manager, and post-floor modification runs three edit steps
 * inside one shared transaction. That transaction is created on first start and reused for later
 * batches, while EndLevel advances a running floor offset and drops copy state between levels.
 * Explicit disposal and the finalizer both release the LBIM data, Revit data and mapping-data
 * factory singletons.
 */
using System;
using System.Collections.Generic;
using AppDataMapToRevit.MappingAppData;
using AppDataMapToRevit.UtilityTool;
using Autodesk.Revit.DB;
using AppDataMapToRevit;
using Autodesk.Revit.DB.IFC;
using LBNetProxyServer;

namespace AppDataMapToRevit.MappedEntry
{
    public partial class CAppDataMappingMgr : IAppDataMappingMgr, AppDataMapToRevit.MappingAppData.IRunByComponent, IDisposable
    {
        #region 数据

        private string m_strLBIMDBFileName;
        private int m_nIndexCurFloor;
        /// <summary>
        /// Running floor offset; EndLevel adds the current floor index to it each time a level
        /// ends.
        /// </summary>
        private int m_nAllCount;
        private UInt64 m_iImprotFloors;
        private Level m_pBotLevel;
        private Level m_pTopLevel;
        private unsafe LBIM.Product.ILBIMHandleFloorSetting.SLBIMFloorSetting* m_pFloor;
        private unsafe KnSbInterface* m_pknprocess;
        /// <summary>
        /// Shared transaction, null until the first StartTransaction call and reused by every later
        /// batch after that.
        /// </summary>
        private Autodesk.Revit.DB.Transaction m_Trans;
        private bool m_bNeedCopy;
        private List<ElementId> m_listCopyElements;
        #endregion
        #region 接口函数成员实现

        public unsafe CAppDataMappingMgr()
        {
            m_strLBIMDBFileName = null;
            m_iImprotFloors = 0;
            m_Trans = null;

            // Both getters are called only for their effect here; their results are discarded.
            Module1.GetIGIDirector();
            CMappingDataFactory.GetInstancePtr();
        }

        public void Dispose()
        {

            Dispose(true);
            // Suppressing finalization keeps the finalizer from releasing the singletons a second
            // time after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        ~CAppDataMappingMgr()
        {
            Dispose(false);
        }

        private void ReleaseOnDispose()
        {

            CLBIMDataMgr.ReleaseInstance();
            CRevitDataMgr.ReleaseInstance();
            CMappingDataFactory.ReleaseInstance();
        }

        private void ReleaseOnFinalize()
        {
            // 清理相关数据;           

            CLBIMDataMgr.ReleaseInstance();
            CRevitDataMgr.ReleaseInstance();
            CMappingDataFactory.ReleaseInstance();
        }

        public virtual void SetExportType(Dictionary<int, string> mapSelType)
        {
            // The choice is stored in the CRevitDataMgr singleton rather than in this object.
            CRevitDataMgr.GetInstance().SetExportType(mapSelType);
        }

        public virtual void SetExportMEPType(Dictionary<int, string> mapMEPSelType)
        {
            CRevitDataMgr.GetInstance().SetExportMEPType(mapMEPSelType);
        }

        public virtual IList<stFloorSetting> GetFloor()
        {
            CMappingProjectData mData = CMappingDataFactory.GetInstancePtr().GetMappingProjectData();
            // Returns null rather than an empty list when the factory holds no project data, so
            // callers must check for null.
            if (mData == null)
            {
                return null;
            }
            return mData.GetFloor();
        }

        public virtual void SetFloor(List<stFloorSetting> listFloor)
        {
            CMappingProjectData mData = CMappingDataFactory.GetInstancePtr().GetMappingProjectData();
            // With no project data the floor list is dropped without any error or log.
            if (mData != null)
            {
                mData.SetFloor(listFloor);
            }
        }

        public virtual bool CheckAppLicense()
        {
            eCheckState check = LubanNetNamedPileServer.GetInstance().CheckAppLicense();
            // An unknown state is logged with a fixed code and reported as failure; any other
            // state except eCS_Ok also returns false.
            if (check == eCheckState.eCS_Unknow)
            {
                DataMappedLog.GetInstance().LogMessage("404");
                return false;
            }
            return check == eCheckState.eCS_Ok;
        }

        public virtual IList<stComponentType> GetCompTypes()
        {
            return CLBIMDataMgr.GetInstance().GetCompTypes();
        }

        private void ClearupRelatedData()
        {
            // 清理相关数据;           

            CLBIMDataMgr.GetInstance().ReleaseAll();

            CFamilyMgr.GetInstance();
            CFamilyMgr.ReleaseInstance();
        }
        #endregion

        #region 构件修改
        /// <summary>
        /// 楼层循环结束后对构件进行修改，非线程安全函数；
        /// </summary>

        private void ModefyInstance()
        {
            // 开始事务----------------------------------------------------------
            StartTransaction();
            // All three modification steps share one transaction, so an exception in any step
            // rolls back every change made by the earlier steps. The exception is logged after the
            // rollback, as a failed component is, so the log tells that the changes were discarded.
            try
            {
                // 建筑构件修改
                ModifyWindowsInstance();

                // 楼板开洞修改
                ModifySlabOpeneingInstance();

                ModifyJinKengInstance();

                // 提交事务-----------------------------------------------------------
                CommitTransaction();
            }
            catch (Exception ex)
            {
                RollBackTransaction();
                DataMappedLog.GetInstance().LogMessage(ex.ToString());
            }
        }

        #endregion

        #region 事务管理
        private void StartTransaction()
        {
            // The transaction is built once against the document held by CRevitDataMgr, so later
            // batches reuse that object and that document.
            if (null == m_Trans)
            {
                Document mDoc = CRevitDataMgr.GetInstance().GetDBDocument();
                m_Trans = new Transaction(mDoc, "CommonTransaction");
            }

            // Starting only when not already started lets callers invoke this repeatedly, since
            // Revit rejects Start on a transaction that is already running.
            if (TransactionStatus.Started != m_Trans.GetStatus())
            {
                m_Trans.Start();
            }
        }

        private void CommitTransaction()
        {
            Transaction t = m_Trans;
            if (null != t)
            {
                // Commit and rollback act only on a started transaction, so calling either before
                // any start or after the transaction has finished does nothing.
                if (TransactionStatus.Started == t.GetStatus())
                {
                    m_Trans.Commit();
                }
            }
        }

        private void RollBackTransaction()
        {
            Transaction t = m_Trans;
            if (null != t)
            {
                if (TransactionStatus.Started == t.GetStatus())
                {
                    m_Trans.RollBack();
                }
            }
        }
        #endregion

        #region 复制操作
        /// <summary>
        /// 是否需要复制本次构件准备； 复制操作并不是11楼的数据拷贝到12楼，而是通过Copy方法进行复制构件；
        /// </summary>
        private void SetCopyElementsState(bool bIsnNeedCopy)
        {
            // Clearing first keeps elements gathered for an earlier copy from carrying into the
            // new one.
            m_listCopyElements.Clear();
            m_bNeedCopy = bIsnNeedCopy;
        }
        #endregion

        /// <summary>
        /// The offset accumulates, so with m_nAllCount 10 and m_nIndexCurFloor 4 it becomes 14, and
        /// a second call would add 4 again to give 18.
        /// </summary>
        private void EndLevel()
        {
            // 之后会调用可能不止1次，需要暂存偏移量;所以按数量对运行基层数修改操作;
            m_nAllCount = m_nIndexCurFloor + m_nAllCount;

            // 因为复制操作是在连续两层间进行的， 故需要清理缓存 即复制元素的信息;
            m_listCopyElements.Clear();
            // Copy state is reset so the next level starts without a pending copy from the
            // previous pair of floors.
            m_bNeedCopy = false;
        }

        #region 构件修改实现
        /// <summary>
        /// 构筑修改
        /// </summary>
        private void ModifyWindowsInstance()
        {
            // 更新项目构件需要活动文档， 故不能放在运行函数加为前置调用）;
            CMappingComponentOpening.GetInstance().ModefyInstance();
        }

        #endregion

        protected virtual void Dispose(bool disposing)
        {
            // Both paths release the same three singletons in the same order; the explicit path
            // does it inline and returns, the finalizer path goes through ReleaseOnFinalize.
            if (disposing)
            {
                CLBIMDataMgr.ReleaseInstance();
                CRevitDataMgr.ReleaseInstance();
                CMappingDataFactory.ReleaseInstance();
                return;
            }
            ReleaseOnFinalize();
        }
    }
}
