/*
 * Keeps a floor's primary name, elevation and export flag, plus a map from each floor name to its
 * own export flag. The list constructor takes the first name as primary and marks every name for
 * export.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RVTMappingPDS
{
    public class stFloorExportFlag
    {
        public string                           m_sFloorName;               // 楼层名称
        public Dictionary<string, bool>         m_dicFloorNames;            // 楼层名称/导出标记
        public double                           m_dbLevel;                  // 楼层高度
        public bool                             m_bIsExport;                // 是否导出标记
        public stFloorExportFlag(List<string> listFloorName, double dbLevel)
        {
            // A null or empty list returns early, leaving the dictionary null and the export flag
            // false, unlike the parameterless constructor.
            if (null == listFloorName || listFloorName.Count == 0) return;
            m_sFloorName = listFloorName[0];
            m_dbLevel = dbLevel;
            m_bIsExport = true;

            m_dicFloorNames = new Dictionary<string, bool>();
            foreach (string sFloorName in listFloorName)
            {
                // Add throws ArgumentException on a repeated name, e.g. {"1F", "1F"}.
                m_dicFloorNames.Add(sFloorName, true);
            }
        }
        public stFloorExportFlag(string sFloorName, double dbLevel, [MarshalAs(UnmanagedType.U1)] bool bIsExport)
        {
            m_sFloorName = sFloorName;
            m_dbLevel = dbLevel;
            m_bIsExport = bIsExport;
            // The map starts with just this name, carrying the same flag as m_bIsExport.
            m_dicFloorNames = new Dictionary<string, bool> { { sFloorName, bIsExport } };
        }
        public stFloorExportFlag()
        {
            m_sFloorName = null;
            m_dbLevel = 0;
            m_bIsExport = false;
            m_dicFloorNames = new Dictionary<string, bool>();
        }
    }
}
