using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using WeltaDor;
using ExternalAppUI;

namespace ExternalAppCmd
{
    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMExportndgCmd : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Returns Cancelled both when export is not allowed and after the export, so this
            // command never reports Succeeded.
            if (!LBIMAppUI.GetInstance().CanExport())
            {
                return Result.Cancelled;
            }
            WeltaDor.RVTRebarExportNdg rvtRebarExportNdg = new RVTRebarExportNdg();

            rvtRebarExportNdg.ExecuteLBIMExport(cmdData, ELBIMExportStyle.Enum_ExportRNDG);

            return Result.Cancelled;
        }
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMRebarndgCmd : IExternalCommand
    {
        #region IExternalCommand 成员
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (!LBIMAppUI.GetInstance().CanExport())
            {
                return Result.Cancelled;
            }
            WeltaDor.RVTRebarExportNdg rvtRebarExportNdg = new RVTRebarExportNdg();

            // Same export path as the rebar export command, differing only in the export style
            // passed.
            rvtRebarExportNdg.ExecuteLBIMExport(commandData, ELBIMExportStyle.Enum_OpenNode);

            return Result.Cancelled;
        }

        #endregion
    }
}
