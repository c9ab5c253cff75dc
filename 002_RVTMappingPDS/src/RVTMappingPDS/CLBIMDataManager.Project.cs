/*
 * Owns the export workspace. CreateProject makes a fresh temp folder with an empty project file
 * and keeps the native project pointers that the other methods dereference, so it must run first.
 * Floors, grids and components are added to the in-memory model, SaveProject writes it back, and
 * PackProject zips the folder. ReleaseLBIMData frees the pointers and deletes the folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Autodesk.Revit.DB;
using LBIM.Interface;
using LBIM.Product;
using LBIMEXPIMP.Interface;
using LBIMKernel;

namespace RVTMappingPDS
{
    public partial class CLBIMDataManager
    {
        private const double FeetPerMillimeter = 0.0032808398950131;

        /// <summary>
        /// 工作空间路径（以分隔符结尾）.
        /// </summary>
        public string GetLBIMDataPath()
        {
            return m_strLBIMDataPath;
        }

        /// <summary>
        /// 工作空间中的工程文件.
        /// </summary>
        public string GetProjectFilePath()
        {
            return Path.Combine(m_strLBIMDataPath, "project.lbim");
        }

        /// <summary>
        /// 新建工作空间（临时目录）和其中的空工程.
        /// </summary>
        public unsafe bool CreateProject()
        {
            // A new N-format guid on each call gives a unique folder name, and the appended
            // separator makes the stored path end with one.
            m_strLBIMDataPath = Path.Combine(Path.GetTempPath(), "PDS" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(m_strLBIMDataPath);
            m_pLBIMDBManager = CLBIMDBManager.Create();
            m_pLBIMDBPtr = Writer.CreateProject(GetProjectFilePath(), null);
            m_pLBIMModelPtr = m_pLBIMDBPtr->GetProjectObject();
            // Success depends only on the model pointer; the folder and manager already exist even
            // on failure and stay until ReleaseLBIMData.
            return null != m_pLBIMModelPtr;
        }

        /// <summary>
        /// 工程信息：名称和导出楼层（Guid、序号、名称、底标高和层高mm）.
        /// </summary>
        public unsafe void MappingRVTProject()
        {
            LbimProjectModel model = m_pLBIMModelPtr->Model;
            model.Project.Name = CRVTDataManager.GetInstancePtr().GetActDoc().Title;
            model.Floors.Clear();
            var floors = CFloorMgr.GetInstance().GetExportFloors();
            for (int i = 0; i < floors.Count; i++)
            {
                double dBottom = floors[i].Elevation / FeetPerMillimeter;
                // The top is the lowest exported elevation above this floor, and the topmost floor
                // falls back to its own bottom, giving height 0; for example, bottoms of 0 and
                // 3000 mm give the lower floor a height of 3000.
                double dTop = floors.Where(l => l.Elevation > floors[i].Elevation).Select(l => l.Elevation / FeetPerMillimeter).DefaultIfEmpty(dBottom).Min();
                // Floor numbers start at 1 and follow GetExportFloors order, not elevation order.
                Writer.AddFloor(m_pLBIMModelPtr, floors[i].UniqueId, i + 1, floors[i].Name, dBottom, dTop - dBottom);
            }
        }

        /// <summary>
        /// 轴网：直线轴线的名称和起止点（mm）.
        /// </summary>
        public unsafe void MappingGrid(Element pGrid)
        {
            // Any Grid curve is reduced to its two end points in plan, and Z is dropped; a
            // non-grid element or a grid without a curve adds nothing.
            Curve curve = (pGrid as Grid)?.Curve;
            if (null == curve)
            {
                return;
            }
            XYZ start = curve.GetEndPoint(0);
            XYZ end = curve.GetEndPoint(1);
            m_pLBIMModelPtr->Model.Grids.Add(new LbimGrid
            {
                Name = pGrid.Name,
                Start = new[] { start.X / FeetPerMillimeter, start.Y / FeetPerMillimeter },
                End = new[] { end.X / FeetPerMillimeter, end.Y / FeetPerMillimeter },
            });
        }

        /// <summary>
        /// 保存轴网（连同工程）.
        /// </summary>
        public void SaveAxisGird()
        {
            SaveProject();
        }

        /// <summary>
        /// 在工程中新建构件.
        /// </summary>
        public unsafe CLBIMComponentElement* AddComponent(string strGuid, string strFloorID, SCompInfo pCompInfo)
        {
            LbimProjectModel model = m_pLBIMModelPtr->Model;
            // The category id becomes Code, and every info entry is copied into Params, replacing
            // any same-named key.
            LbimComponent comp = new LbimComponent { Guid = strGuid, Code = pCompInfo.m_nCategoryId, Floor = strFloorID };
            foreach (var kv in pCompInfo.m_pInfo)
            {
                comp.Params[kv.Key] = kv.Value;
            }
            model.Components.Add(comp);
            return Handles.Of<CLBIMComponentElement>(comp, model);
        }

        public unsafe bool SaveProject()
        {
            // Returns false when no project has been created yet.
            return null != m_pLBIMDBPtr && m_pLBIMDBManager->SaveProject(m_pLBIMDBPtr, GetProjectFilePath());
        }

        /// <summary>
        /// 把工作空间打包（zip）到包路径，已有文件被替换.
        /// </summary>
        public bool PackProject(string strZipPath)
        {
            m_strLBIMZipPath = strZipPath;
            // An existing file is deleted first because ZipFile.CreateFromDirectory throws when
            // the destination already exists.
            if (File.Exists(strZipPath))
            {
                File.Delete(strZipPath);
            }
            ZipFile.CreateFromDirectory(m_strLBIMDataPath, strZipPath);
            return File.Exists(strZipPath);
        }

        /// <summary>
        /// 释放工程和工作空间.
        /// </summary>
        unsafe void ReleaseLBIMData()
        {
            if (null != m_pLBIMDBPtr)
            {
                CLBIMDBManager.ReleaseProject(m_pLBIMDBPtr);
            }
            if (null != m_pLBIMDBManager)
            {
                CLBIMDBManager.Release(m_pLBIMDBManager);
            }
            m_pLBIMDBPtr = null;
            m_pLBIMModelPtr = null;
            m_pLBIMDBManager = null;
            // The whole workspace is deleted recursively, so packing must happen before this
            // release.
            if (!string.IsNullOrEmpty(m_strLBIMDataPath) && Directory.Exists(m_strLBIMDataPath))
            {
                Directory.Delete(m_strLBIMDataPath, true);
            }
            m_strLBIMDataPath = null;
        }
    }
}
