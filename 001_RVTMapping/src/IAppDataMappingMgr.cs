/*
 * Declares what a Revit mapping manager exposes: setters for floor, element-type, detail-level,
 * match-field, optimization, export-type, selection and thickness options, a call that runs the
 * mapping for a Revit UI application and a path, and a release method.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RVTMapping
{
    public interface IAppDataMappingMgr
    {
        List<double> GetLevelElevation(Autodesk.Revit.UI.UIApplication pRvtApp);

        /// <summary>
        /// The bool result is marshaled as a single byte (U1) for interop callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool RunAppDataMapping(Autodesk.Revit.UI.UIApplication pRvtUIApp, string strRENLEVOPath);

        void FreeMyself();

        //设置相关参数
        void SetRVTFloorInfo(double dOuterLevel, Dictionary<int, KeyValuePair<double, double>> dictFloorInfo);

        void SetARCElementTypeEx(Dictionary<int, List<sRvtConvertInfo>> dictSelARCType);
        void SetMEPElementType(Dictionary<int, string> dictSelMEPType);

        void SetARCDetailLevel(double dDetailLevel);
        void SetMEPDetailLevel(double dDetailLevel);

        void SetARCMatchField(string strCompType);
        void SetMEPMatchField(string strCompDomain, string strCompType, string strSysNum1, string strSysNum2, string strSysNum3);

        /// <summary>
        /// The flag is also marshaled as a one-byte bool.
        /// </summary>
        void SetOptimizeState([MarshalAs(UnmanagedType.U1)] bool bOptimize);

        void SetExportFileType(string strExpoFileType);
        //选择过滤
        void SetSelectedElementId(ICollection<Autodesk.Revit.DB.ElementId> colElementId);
        //添加导出临界厚度设置函数，储存墙板临界厚度
        void SetWallCriticalThick(double dThick);
        void SetSlabCriticalThick(double dThick);
    }
}
