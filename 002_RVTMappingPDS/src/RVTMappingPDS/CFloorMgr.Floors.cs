/*
 * Groups the document's levels into floors by elevation and decides which floors are exported.
 * InitAllFloors must run first; it fills the name and guid lookups and keeps one level per
 * elevation. InitFloorInfoShow turns each elevation into an export flag. InitFloorExportInfo and
 * InitStructToBuild read those flags to mark levels for export and to map the other levels of a
 * floor onto the one that names it. GetExportFloors and OutputLevels then order and write the
 * exported floors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Newtonsoft.Json;

namespace RVTMappingPDS
{
    public partial class CFloorMgr
    {
        private const double FeetPerMillimeter = 0.0032808398950131;

        /// <summary>
        /// 读取文档的全部标高：名称字典、Guid字典，高程排序（同一高程只记第一个标高）.
        /// </summary>
        void InitAllFloors()
        {
            // Levels sharing a name overwrite each other in the name lookup; m_SortedFloor keeps
            // the first level met at each elevation.
            m_dicAllNameFloors.Clear();
            m_dicAllGuidFloors.Clear();
            m_SortedFloor.Clear();
            foreach (Level level in new FilteredElementCollector(m_pRVTActDoc).OfClass(typeof(Level)).Cast<Level>())
            {
                m_dicAllNameFloors[level.Name] = level;
                m_dicAllGuidFloors[level.UniqueId] = level;
                if (!m_SortedFloor.ContainsKey(level.Elevation))
                {
                    m_SortedFloor.Add(level.Elevation, level);
                }
            }
        }

        /// <summary>
        /// 导出标志：同一高程的标高合为一层（第一个标高的名称为层名），默认导出.
        /// </summary>
        void InitFloorInfoShow()
        {
            m_listFloorExportFlag.Clear();
            foreach (double dElevation in m_SortedFloor.Keys)
            {
                // Levels are grouped by exact double equality of elevation, so elevations that
                // differ in the last digit form separate floors. The grouping reads the name
                // lookup, so a level displaced by a same-named one is left out.
                List<string> listNames = m_dicAllNameFloors.Values.Where(l => l.Elevation == dElevation).Select(l => l.Name).ToList();
                m_listFloorExportFlag.Add(new stFloorExportFlag(listNames, dElevation));
            }
        }

        /// <summary>
        /// 按导出标志记录每个标高是否导出，以及导出楼层（层名→标高）.
        /// </summary>
        void InitFloorExportInfo()
        {
            m_dicIsExport.Clear();
            m_dicExportNameFloors.Clear();
            foreach (stFloorExportFlag flag in m_listFloorExportFlag)
            {
                if (null == flag.m_dicFloorNames)
                {
                    continue;
                }
                foreach (KeyValuePair<string, bool> kv in flag.m_dicFloorNames)
                {
                    Level level;
                    if (m_dicAllNameFloors.TryGetValue(kv.Key, out level))
                    {
                        // A level is exported only when both its floor's flag and its own entry
                        // are true.
                        m_dicIsExport[level.UniqueId] = flag.m_bIsExport && kv.Value;
                    }
                }
                Level floor;
                // The floor name must resolve to a level; otherwise the floor stays out of
                // m_dicExportNameFloors even when it is flagged.
                if (flag.m_bIsExport && m_dicAllNameFloors.TryGetValue(flag.m_sFloorName, out floor))
                {
                    m_dicExportNameFloors[flag.m_sFloorName] = floor;
                }
            }
        }

        /// <summary>
        /// 同一层的其他标高（结构标高）归到层名的标高（建筑标高）.
        /// </summary>
        void InitStructToBuild()
        {
            m_StructToBuild.Clear();
            foreach (stFloorExportFlag flag in m_listFloorExportFlag)
            {
                Level build;
                if (null == flag.m_dicFloorNames || !m_dicAllNameFloors.TryGetValue(flag.m_sFloorName, out build))
                {
                    continue;
                }
                foreach (string strName in flag.m_dicFloorNames.Keys)
                {
                    Level level;
                    if (strName != flag.m_sFloorName && m_dicAllNameFloors.TryGetValue(strName, out level))
                    {
                        m_StructToBuild[level.UniqueId] = build.UniqueId;
                    }
                }
            }
        }

        /// <summary>
        /// 导出楼层：先按设置的楼层顺序，其余按高程.
        /// </summary>
        public IList<Level> GetExportFloors()
        {
            // Names from m_listFloorOrders come first, in that order, with duplicates and unknown
            // names dropped; the remaining exported floors follow by ascending elevation. For
            // example, order [F3, F1] with F1 to F3 exported gives F3, F1, F2.
            List<Level> floors = m_listFloorOrders.Distinct().Where(m_dicExportNameFloors.ContainsKey).Select(n => m_dicExportNameFloors[n]).ToList();
            floors.AddRange(m_dicExportNameFloors.Values.Except(floors).OrderBy(l => l.Elevation));
            return floors;
        }

        /// <summary>
        /// 输出导出楼层到 sPath\levels.json：序号、Guid、名称、底标高和层高（mm，至上一层；最高层为0）.
        /// </summary>
        public void OutputLevels(string sPath)
        {
            IList<Level> floors = GetExportFloors();
            List<double> elevations = floors.Select(l => l.Elevation).OrderBy(e => e).ToList();
            var levels = floors.Select((l, i) => new
            {
                number = i + 1,
                id = l.UniqueId,
                name = l.Name,
                bottom = l.Elevation / FeetPerMillimeter,
                height = elevations.Where(e => e > l.Elevation).Select(e => (e - l.Elevation) / FeetPerMillimeter).DefaultIfEmpty(0).First(),
            });
            File.WriteAllText(Path.Combine(sPath, "levels.json"), JsonConvert.SerializeObject(levels, Formatting.Indented));
        }
    }
}
