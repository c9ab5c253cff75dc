/*
 * Revit external commands that import an LBIM file into the open project, run two export modes,
 * and open the rule and component mapping editors. The import command first checks the license. It
 * then warns when the model already holds family instances or host objects, asks for a .lbim path,
 * loads it into the mapping manager and lets the user edit floor settings. Last, it runs the
 * mapping with a failure handler attached that resolves errors and removes warnings. The two
 * export commands differ only in the style passed to the same exporter, while the two mapping
 * commands each load data through a manager's static Instance, show a modal form and save
 * afterwards. Every command other than import reports Cancelled to Revit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using WeltaDor;
using AppDataMapToRevit;
using AppDataMapToRevit.MappedEntry;
using DorneRa;
using ExternalAppUI;

namespace ExternalAppCmd
{
    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMImportCmd : IExternalCommand
    {
        #region 继承接口实现
        /// <summary>
        /// Import steps run in a fixed order: license check, emptiness prompt, file choice,
        /// InitData with the chosen path, floor editing, then the mapping run; a false result at
        /// any step ends the command as Failed or Cancelled before any later step runs.
        /// </summary>
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            //属性映射
            IAppDataMappingMgr appDataMappingMgr = new CAppDataMappingMgr();
            if (null == appDataMappingMgr)
            {
                return Result.Failed;
            }
            if (!appDataMappingMgr.CheckAppLicense())
            {
                return Result.Failed;
            }
            Document doc = cmdData.Application.ActiveUIDocument.Document;

            //1、先查询当前项目中是否有构件，有的话询问用户是继续执行导入会丢失现有构件
            FilteredElementCollector _collector1 = new FilteredElementCollector(doc);
            FilteredElementCollector _collector2 = new FilteredElementCollector(doc);
            IList<Element> inst_FamilyList = _collector1.OfClass(typeof(FamilyInstance)).ToElements();
            IList<Element> inst_CurtainPanelList = _collector2.OfClass(typeof(Autodesk.Revit.DB.HostObject)).ToElements();

            IList<MappingAppData.stFloorSetting> floorSetting_Src;
            IList<UtilityTool.stComponentType> lstCompType_Src;

            // The prompt appears if either list has an element; a project with walls but no family
            // instances still triggers it, since walls are host objects.
            if (inst_FamilyList.Count > 0 || inst_CurtainPanelList.Count > 0)
            {
                TaskDialog dia = new TaskDialog("提示");
                dia.MainContent = "当前项目不为空，直接导入到会丢失已有构件，是否继续导入？";
                dia.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, "是");
                dia.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, "否");
                TaskDialogResult dialogRes = dia.Show();

                // Any answer other than the first link, including closing the dialog, ends the
                // command with Cancelled.
                if ((int)TaskDialogResult.CommandLink1 != (int)dialogRes)
                {
                    return Result.Cancelled;
                }
            }

            // This call stores the chosen path in m_strLBIMDBFilePath, which InitData reads next,
            // so it must come first.
            if (!ShowUIForUserSelected())
            {
                return Result.Cancelled;
            }

            bool bRes = appDataMappingMgr.InitData(cmdData.Application, m_strLBIMDBFilePath);
            if (!bRes)
            {
                return Result.Failed;
            }

            floorSetting_Src = appDataMappingMgr.GetFloor();
            lstCompType_Src = appDataMappingMgr.GetCompTypes();

            WeltaDor.ShowImportForm showForm = new WeltaDor.ShowImportForm();
            // After the form is closed with OK, the edited floors are read back through
            // GetFloorData and handed to SetFloor.
            showForm.SetData(ref floorSetting_Src, ref lstCompType_Src);

            if (showForm.ShowDialog() == DialogResult.OK)
            {
                List<MappingAppData.stFloorSetting> floorSetting_Edited = new List<MappingAppData.stFloorSetting>();
                showForm.GetFloorData(ref floorSetting_Edited);
                appDataMappingMgr.SetFloor(floorSetting_Edited);
            }
            else
            {
                // Cancelling the floor form ends the import as Failed rather than Cancelled,
                // before the mapping run starts.
                floorSetting_Src.Clear();
                showForm.Dispose();
                return Result.Failed;
            }

            // The handler is attached here, before the mapping run that writes to the model, so
            // failures raised by that run's transactions are routed through it; it is detached
            // once the run ends.
            cmdData.Application.Application.FailuresProcessing +=
                new System.EventHandler<FailuresProcessingEventArgs>(Application_FailuresProcessing);

            // The finally block detaches the handler on the early Failed return, on normal
            // completion, and if RunAppDataMapping throws.
            try
            {
                // 映射模型的标准构件
                if (!appDataMappingMgr.RunAppDataMapping(false))
                {
                    return Result.Failed;
                }
            }
            finally
            {
                // A new delegate built from the same instance method compares equal to the
                // attached one, so this removal detaches it.
                cmdData.Application.Application.FailuresProcessing -=
                    new System.EventHandler<FailuresProcessingEventArgs>(Application_FailuresProcessing);
            }

            return Result.Succeeded;
        }

        #endregion

        #region 界面以及错误处理

        /// <summary>
        /// Shows an open-file dialog filtered to .lbim files, and stores the path and returns true
        /// only when the user confirms a file.
        /// </summary>
        private bool ShowUIForUserSelected()
        {
            OpenFileDialog openDia = new OpenFileDialog();
            openDia.Filter = "LBIM files (*.lbim)|*.lbim";
            openDia.FilterIndex = 2;
            openDia.RestoreDirectory = true;
            openDia.DefaultExt = ".lbim";
            openDia.Title = "打开LBIM文件路径";
            if (openDia.ShowDialog() == DialogResult.OK)
            {
                m_strLBIMDBFilePath = openDia.FileName;
                return true;
            }

            return false;
        }
        /// <summary>
        /// Stays empty until ShowUIForUserSelected succeeds; each command instance keeps its own
        /// value.
        /// </summary>
        private string m_strLBIMDBFilePath = string.Empty;

        /// <summary>
        /// Runs for every transaction commit while it is attached during the mapping run.
        /// </summary>
        private void Application_FailuresProcessing(object sender, FailuresProcessingEventArgs e)
        {
            FailuresAccessor fa = e.GetFailuresAccessor();

            IList<FailureMessageAccessor> failList = fa.GetFailureMessages();
            // With no failure messages, Continue lets the commit go on unchanged.
            if (failList.Count == 0)
            {
                e.SetProcessingResult(FailureProcessingResult.Continue);
                return;
            }

            // Errors that offer a resolution get it applied, errors without one are left as they
            // are, and warnings are deleted outright.
            foreach (FailureMessageAccessor failure in failList)
            {
                FailureSeverity severity = failure.GetSeverity();
                if (FailureSeverity.Error == severity)
                {
                    //直接解决重复构件删除的错误错误
                    if (failure.HasResolutions())
                    {
                        fa.ResolveFailure(failure);
                    }
                }
                else if (FailureSeverity.Warning == severity)
                {
                    fa.DeleteWarning(failure);
                }
            }

            // ProceedWithCommit is set whenever at least one message was seen, including the case
            // where some errors had no resolution.
            e.SetProcessingResult(FailureProcessingResult.ProceedWithCommit);
        }

        #endregion
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMExportndgCmd : IExternalCommand
    {
        /// <summary>
        /// Passes Enum_ExportRNDG to the exporter and returns Cancelled both when it ran and when
        /// CanExport refused.
        /// </summary>
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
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
        /// <summary>
        /// Same flow as the previous command, except that it passes Enum_OpenNode to the exporter.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (!LBIMAppUI.GetInstance().CanExport())
            {
                return Result.Cancelled;
            }
            WeltaDor.RVTRebarExportNdg rvtRebarExportNdg = new RVTRebarExportNdg();

            rvtRebarExportNdg.ExecuteLBIMExport(commandData, ELBIMExportStyle.Enum_OpenNode);

            return Result.Cancelled;
        }

        #endregion
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMMappingRuleCmd : IExternalCommand
    {
        #region 继承接口实现
        /// <summary>
        /// Loads the rules, shows the rule form modally, then saves the user-defined part whichever
        /// way the form was closed.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //构件--物理类型--规则非常简单，所以直接存储在一张表中，读取起来也方便
            CMappingRuleMgr.Instance.InitData();

            // ShowDialog blocks, so the save below runs only after the form has closed.
            new MappingRuleForm().ShowDialog();
            //将规则文件【用户自定义部分】保存到DB中
            CMappingRuleMgr.Instance.SaveCustomPartRule();

            return Result.Cancelled;
        }

        #endregion
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMMappingModelCmd : IExternalCommand
    {
        #region 继承接口实现
        /// <summary>
        /// If loading the model's components fails, the command stops before showing the form;
        /// otherwise the save runs after the form closes, regardless of how it was closed.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //1、加载模型中的单品
            if (!LBMappingCompMgr.Instance.InitData(commandData.Application))
            {
                return Result.Cancelled;
            }

            //2、弹窗【映射标准构件】
            MappingCompForm formMapComponent = new MappingCompForm();
            formMapComponent.ShowDialog();

            //3、保存映射结果
            LBMappingCompMgr.Instance.SaveModelMappedData();

            return Result.Cancelled;
        }

        #endregion
    }
}
