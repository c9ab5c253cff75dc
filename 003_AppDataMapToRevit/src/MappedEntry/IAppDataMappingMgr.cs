using System.Collections.Generic;
using Autodesk.Revit.UI;
using AppDataMapToRevit.MappingAppData;
using AppDataMapToRevit.UtilityTool;

namespace AppDataMapToRevit
{
    /// <summary>
    /// The import manager as the LBIM import command uses it (001's RVTMapping.IAppDataMappingMgr is the export's).
    /// </summary>
    public interface IAppDataMappingMgr
    {
        bool CheckAppLicense();
        bool InitData(UIApplication pRvtUIApp, string strLBIMFilePath);
        IList<stFloorSetting> GetFloor();
        IList<stComponentType> GetCompTypes();
        void SetFloor(List<stFloorSetting> listFloor);
        bool RunAppDataMapping(bool bIsExported);
    }
}
