using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using DorneRa;
using RVTMappingPDS.UtilityTool;
using Autodesk.Revit.UI;

namespace RVTMappingPDS
{
    /// <summary>
    /// 定义属性信息.
    /// </summary>
    public class SCompInfo
    {
        /// <summary>
        /// 构件种类.
        /// </summary>
        public int m_nType;

        /// <summary>
        /// 构件类型编码.
        /// </summary>
        public int m_nCategoryId;

        /// <summary>
        /// 构件几何数值属性.
        /// </summary>
        public Dictionary<string, double> m_pParam;

        /// <summary>
        /// 构件字符串属性.
        /// </summary>
        public Dictionary<string, string> m_pInfo;
    }
}
