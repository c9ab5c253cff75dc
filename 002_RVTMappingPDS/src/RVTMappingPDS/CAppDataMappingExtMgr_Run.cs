/*
 * Drives a whole PDS export in a fixed order: check the 3D view, create the workspace project,
 * open the .lbg, walk the components, write the levels and bill file, save the .lbg, then save and
 * zip the project. tyx releases the managers afterwards.
 */
using System.IO;
using LBIMKernel;
using NativeLayouts;

namespace RVTMappingPDS
{
    public unsafe partial class CAppDataMappingExtMgr
    {
        /// <summary>
        /// 导出PDS包：调整三维视图，新建工作空间和.lbg，导出构件，输出楼层和清单文件，保存并打包到strPDSPath.
        /// </summary>
        public virtual bool RunAppDataMapping(string strPDSPath)
        {
            m_pRvtUIApp = CRVTDataManager.GetInstancePtr().GetUIApp();
            // A failure here returns false before any workspace or file is created.
            if (null == m_pRvtUIApp || string.IsNullOrEmpty(strPDSPath) || !Adjust3DView())
            {
                return false;
            }
            CLBIMDataManager pDataMgr = CLBIMDataManager.GetInstancePtr();
            if (!pDataMgr.CreateProject())
            {
                return false;
            }
            string strDataPath = pDataMgr.GetLBIMDataPath();
            // The .lbg takes the package's base name; for example, out/site.pds gives site.lbg
            // inside the workspace.
            CLbgManager.GetInstancePtr().OpenLbg(strDataPath, Path.GetFileNameWithoutExtension(strPDSPath));
            ExportContext();
            CRVTDataManager.GetInstancePtr().OutputLevels(strDataPath);
            // owner scopes the native string; Handles.Release frees it once CopyBillFile has
            // returned.
            object owner = new object();
            CopyBillFile(NativeLbimString.FromString(strDataPath, owner));
            Handles.Release(owner);
            // The .lbg is saved before packing so it ends up inside the zip; because of the &&,
            // PackProject is skipped when SaveProject fails.
            CLbgManager.GetInstancePtr().SaveLbg();
            CLbgManager.GetInstancePtr().DeletetmpLbgData();
            return pDataMgr.SaveProject() && pDataMgr.PackProject(strPDSPath);
        }

        /// <summary>
        /// 释放各管理器（工作空间随之删除）.
        /// </summary>
        void tyx()
        {
            CLbgManager.ReleaseInstance();
            CLBIMDataManager.ReleaseInstance();
            CivilPartMgr.ReleaseInstance();
            CFloorMgr.ReleaseInstance();
            CRVTDataManager.ReleaseInstance();
            m_pRvtUIApp = null;
        }
    }
}
