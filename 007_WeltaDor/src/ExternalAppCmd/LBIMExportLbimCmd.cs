/*
 * Exports the active model to an LBIM file through two dialogs: first a file choice through
 * RVTRebarExportNdg, then the ExportUI options form. The command only checks CanExport and then
 * calls ExportLbim. ExportLbim copies every option into a new mapping manager, runs the mapping to
 * the chosen file and frees the manager.
 */
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using WeltaDor;
using ExternalAppUI;

namespace ExternalAppCmd
{
    // 导出LBIM: the node export's chain for an LBIM file of the whole model, with the 安装 (MEP) tab kept.
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMExportLbimCmd : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            if (!LBIMAppUI.GetInstance().CanExport())
            {
                return Result.Cancelled;
            }
            return ExportLbim(cmdData.Application);
        }

        /// <summary>What the command runs behind the licence check.</summary>
        public static Result ExportLbim(UIApplication uiApp)
        {
            Document doc = uiApp.ActiveUIDocument.Document;
            RVTRebarExportNdg steps = new RVTRebarExportNdg();
            // The suggested name is the document title without its extension. Cancelling here
            // returns before any mapping manager exists.
            if (!steps.ShowUIForUserSelected(Path.GetFileNameWithoutExtension(doc.Title), "LBIM files (*.lbim)|*.lbim"))
            {
                return Result.Cancelled;
            }
            RVTMapping.IAppDataMappingMgr pMapMgr = new RVTMapping.CAppDataMappingMgr();
            ExportUI dlg = new ExportUI(doc, false);
            // From here on, each return path calls FreeMyself on the manager.
            if (DialogResult.OK != dlg.ShowDialog())
            {
                pMapMgr.FreeMyself();
                return Result.Cancelled;
            }
            double dArcDetLevel, dMepDetLevel;
            // The detail levels come from the dialog as text. Text that does not parse, such as an
            // empty box, falls back to 0.50.
            if (!double.TryParse(dlg.GetGeometryDetailLevel(), out dArcDetLevel))
                dArcDetLevel = 0.50;
            if (!double.TryParse(dlg.GetGraphlibDetailLevel(), out dMepDetLevel))
                dMepDetLevel = 0.50;
            pMapMgr.SetARCElementTypeEx(dlg.GetARCSelectedMap());
            pMapMgr.SetMEPElementType(dlg.GetSelectedMEPMap());
            pMapMgr.SetARCDetailLevel(dArcDetLevel);
            pMapMgr.SetMEPDetailLevel(dMepDetLevel);
            pMapMgr.SetARCMatchField(dlg.GetCompTypeArc());
            pMapMgr.SetMEPMatchField(dlg.GetCompDomainMep(), dlg.GetCompTypeMep(), dlg.GetSystemNumberOne(), dlg.GetSystemNumberTwo(), dlg.GetSystemNumberThree());
            pMapMgr.SetWallCriticalThick(dlg.GetWallCriticalThick());
            pMapMgr.SetSlabCriticalThick(dlg.GetSlabCriticalThick());
            pMapMgr.SetOptimizeState(dlg.GetGraphOptimizeState());
            pMapMgr.SetRVTFloorInfo(0.0, steps.GetFlrInfo(pMapMgr.GetLevelElevation(uiApp)));
            // The dialog is closed only after every option has been read from it.
            dlg.Close();
            bool bDone = pMapMgr.RunAppDataMapping(uiApp, steps.ExportFileName);
            pMapMgr.FreeMyself();
            // Success depends only on the bool that RunAppDataMapping returns.
            return bDone ? Result.Succeeded : Result.Failed;
        }
    }
}
