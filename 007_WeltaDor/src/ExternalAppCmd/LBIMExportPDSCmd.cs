/*
 * Exports the active model as a PDS package. After the CanExport check, ExportPDS initialises an
 * extension mapping manager and loads five export flags from the project information. It then
 * orders the floors marked for export, marks every mapped part node for export and asks for the
 * target path last. The path comes from a delegate, and the command passes a save dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using DorneRa;
using ExternalAppUI;
using RVTMappingPDS;

namespace ExternalAppCmd
{
    // 导出PDS
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMExportPDSCmd : IExternalCommand
    {
        /// <summary>
        /// 导出选项取自工程信息（PDSExternalEvent写入），楼层按导出标志及其顺序，部品取自模型构件映射.
        /// </summary>
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            if (!LBIMAppUI.GetInstance().CanExport())
            {
                return Result.Cancelled;
            }
            return ExportPDS(cmdData.Application, ChoosePDSPath);
        }

        /// <summary>
        /// 包路径（保存对话框），取消时为null.
        /// </summary>
        private static string ChoosePDSPath(Document doc)
        {
            SaveFileDialog dlg = new SaveFileDialog { Filter = "PDS|*.pds", FileName = doc.Title };
            // Null tells ExportPDS that the user cancelled; the file name starts as the document
            // title.
            return DialogResult.OK == dlg.ShowDialog() ? dlg.FileName : null;
        }

        /// <summary>
        /// 证书检查之后的导出.
        /// </summary>
        public static Result ExportPDS(UIApplication app, Func<Document, string> choosePath)
        {
            IAppDataMappingExtMgr pMgr = new CAppDataMappingExtMgr();
            // The finally block frees the manager on every return, including the early cancels.
            try
            {
                if (!pMgr.InitData(app))
                {
                    return Result.Cancelled;
                }
                Document doc = app.ActiveUIDocument.Document;
                // Starting values for the five flags, passed by ref to GetElementBoolEntity, which
                // reads each one from the project information.
                bool bCivil = false, bLevel = true, bPart = false, bMat = true, bOpt = false;
                WeltaDor.CommonTools.GetElementBoolEntity(doc.ProjectInformation, "PDSCIVIL", "CIVIL", ref bCivil);
                WeltaDor.CommonTools.GetElementBoolEntity(doc.ProjectInformation, "PDSLEVEL", "LEVEL", ref bLevel);
                WeltaDor.CommonTools.GetElementBoolEntity(doc.ProjectInformation, "PDSPART", "PART", ref bPart);
                WeltaDor.CommonTools.GetElementBoolEntity(doc.ProjectInformation, "PDSMATERIAL", "MATERIAL", ref bMat);
                WeltaDor.CommonTools.GetElementBoolEntity(doc.ProjectInformation, "PDSOPTIMIZE", "OPTIMIZE", ref bOpt);
                // Floors keep the order GetFloorExportFlag gives. For example, flags of 1F on, 2F
                // off and 3F on give the order [1F, 3F].
                pMgr.SetFloorOrder(pMgr.GetFloorExportFlag().Where(f => f.m_bIsExport).Select(f => f.m_sFloorName).ToList());
                pMgr.SetExportOption(bCivil, bLevel, bPart, bMat, bOpt);
                LBMappingCompMgr.Instance.InitData(app);
                List<RVTCategoryMappedData> listParts = LBMappingCompMgr.Instance.MappedPartDataList;
                Dictionary<string, bool> exportParts = new Dictionary<string, bool>();
                // Entries without a chosen part node are skipped. Assigning through the indexer
                // lets several categories mapped to the same node, such as 墙/外墙, collapse into one
                // key instead of throwing as Add would.
                foreach (RVTCategoryMappedData data in listParts.Where(d => !string.IsNullOrEmpty(d.SelectedPartNode)))
                {
                    exportParts[data.SelectedPartNode] = true;
                }
                pMgr.SetExportPartState(exportParts);
                pMgr.SetMappedPartInfo(listParts);

                // The path is asked for only after all setup, so a cancel here discards that work.
                string strPath = choosePath(doc);
                if (null == strPath)
                {
                    return Result.Cancelled;
                }
                return pMgr.RunAppDataMapping(strPath) ? Result.Succeeded : Result.Failed;
            }
            finally
            {
                pMgr.FreeMyself();
            }
        }
    }
}
