/*
 * Writes the .lbg geometry store. OpenLbg opens a main file in the workspace and a temporary file
 * in the temp folder, each with its own block saver. SaveLbg saves the temporary saver, reads its
 * records back in order, copies each into the main saver, adds the category lists and the
 * optimisation flag, and saves the main file. tyz closes and releases every stream and saver.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LBIM.Product;
using LBIMKernel;
using LBSmartFormat;
using NativeLayouts;
using TordaTra;

namespace RVTMappingPDS
{
    unsafe partial class CLbgManager
    {
        CLbgManager()
        {
            m_listDaLeis = new List<string>();
            m_listXiaoLeis = new List<string>();
        }

        /// <summary>
        /// 打开.lbg：工作空间中的主文件（部品），临时目录中的临时文件（一般模式）.
        /// </summary>
        public void OpenLbg(string strDataPath, string strName)
        {
            m_strlbgFilePath = Path.Combine(strDataPath, strName + ".lbg");
            m_strlbgTempFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lbg");
            m_pOutStream = CLBFTFileOutStream.Open(m_strlbgFilePath);
            m_pLbgBlockSaver = CLBLGBlockSaver.Create(m_pOutStream);
            m_ptmpOutStream = CLBFTFileOutStream.Open(m_strlbgTempFilePath);
            m_ptmpLbgBlockSaver = CLBLGBlockSaver.Create(m_ptmpOutStream);
        }

        /// <summary>
        /// 保存.lbg：一般模式下先写临时文件，再读回写入主文件.
        /// </summary>
        public void SaveLbg()
        {
            // The temporary saver must be saved before it is reopened, so the reader sees every
            // record.
            m_ptmpLbgBlockSaver->Save();
            m_ptmpInStream = CLBFTFileInStream.Open(m_strlbgTempFilePath);
            m_ptmpLbgBlockReader = CLBLGBlockReader.Create(m_ptmpInStream);
            // The reader returns null at the end; each record is written into the main store
            // through Module1.twm.
            for (SLBLGLbgComp* pComp = m_ptmpLbgBlockReader->Next(); null != pComp; pComp = m_ptmpLbgBlockReader->Next())
            {
                Module1.twm(m_pLbgBlockSaver, pComp);
            }
            LbgStore store = m_pLbgBlockSaver->Store;
            store.DaLeis.AddRange(m_listDaLeis);
            store.XiaoLeis.AddRange(m_listXiaoLeis);
            store.Optimized = m_bOptimizedGraph;
            // Saving after the lists and flag are set puts them into the main file.
            m_pLbgBlockSaver->Save();
        }

        /// <summary>
        /// 构件参数写入.lbg记录：Guid、楼层、名称、大类（类别）、小类（族）和属性.
        /// </summary>
        void UpdateLbgParam(CLBIMComponentElement* pComp, SCompInfo pCompInfo, SLBLGLbgComp* sComp)
        {
            LbimComponent comp = pComp->Data;
            LbgComponent lbg = sComp->Data;
            // Guid and floor come from the project component, so both stores share the same ids.
            lbg.Guid = comp.Guid;
            lbg.Floor = comp.Floor;
            string strName, strDaLei, strXiaoLei;
            pCompInfo.m_pInfo.TryGetValue("名称", out strName);
            pCompInfo.m_pInfo.TryGetValue("类别", out strDaLei);
            pCompInfo.m_pInfo.TryGetValue("族", out strXiaoLei);
            lbg.Name = strName ?? "";
            // owner scopes both native strings, which are released after the order lookups.
            object owner = new object();
            lbg.DaLei = GetDaLeiOrder(NativeLbimString.FromString(strDaLei, owner));
            lbg.XiaoLei = GetXiaoLeiOrder(NativeLbimString.FromString(strXiaoLei, owner));
            Handles.Release(owner);
            // Text properties go first and numeric parameters second, in invariant format, so a
            // numeric parameter overwrites a same-named text one; for example, 2.5 is written as
            // "2.5" under any locale.
            foreach (KeyValuePair<string, string> kv in pCompInfo.m_pInfo)
            {
                lbg.Params[kv.Key] = kv.Value;
            }
            foreach (KeyValuePair<string, double> kv in pCompInfo.m_pParam)
            {
                lbg.Params[kv.Key] = kv.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// 每个导出楼层一条轴网记录（轴号→起止点mm），写入主文件.
        /// </summary>
        public void AddFloorAxis()
        {
            LbimProjectModel model = CLBIMDataManager.GetInstancePtr().GetLBIMModelPtr()->Model;
            foreach (LbimFloor floor in model.Floors)
            {
                SLBLGLbgComp* pAxis = SLBLGLbgComp.Create();
                LbgComponent axis = pAxis->Data;
                // One record per floor, with the id "axis-" plus the floor id; every floor record
                // lists all grids.
                axis.Guid = "axis-" + floor.Id;
                axis.Name = "轴网";
                axis.Floor = floor.Id;
                foreach (LbimGrid grid in model.Grids)
                {
                    // The value is start x, start y, end x, end y in millimetres joined by commas,
                    // and grids with the same name overwrite each other.
                    axis.Params[grid.Name] = string.Join(",", grid.Start[0], grid.Start[1], grid.End[0], grid.End[1]);
                }
                Module1.twm(m_pLbgBlockSaver, pAxis);
                SLBLGLbgComp.Release(pAxis);
            }
        }

        /// <summary>
        /// 关闭文件，释放存储.
        /// </summary>
        void tyz()
        {
            // Each handle is released only if it is set, so tyz also works after a partial OpenLbg
            // or before SaveLbg has created the reader; all of them are nulled, so a second call
            // does nothing.
            if (null != m_pLbgBlockSaver) CLBLGBlockSaver.Release(m_pLbgBlockSaver);
            if (null != m_ptmpLbgBlockSaver) CLBLGBlockSaver.Release(m_ptmpLbgBlockSaver);
            if (null != m_ptmpLbgBlockReader) CLBLGBlockReader.Release(m_ptmpLbgBlockReader);
            if (null != m_pOutStream) CLBFTFileOutStream.Close(m_pOutStream);
            if (null != m_ptmpOutStream) CLBFTFileOutStream.Close(m_ptmpOutStream);
            if (null != m_ptmpInStream) CLBFTFileInStream.Close(m_ptmpInStream);
            m_pLbgBlockSaver = null;
            m_ptmpLbgBlockSaver = null;
            m_ptmpLbgBlockReader = null;
            m_pOutStream = null;
            m_ptmpOutStream = null;
            m_ptmpInStream = null;
            m_listDaLeis.Clear();
            m_listXiaoLeis.Clear();
        }
    }
}
