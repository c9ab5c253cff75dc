/*
 * Exports a set of Revit elements to an .rndg data exchange file through a mapping manager and, in
 * the open-node mode, then starts an external node editing program on that file. ExecuteLBIMExport
 * drives the flow: it gathers the selection and expands groups into their members, picks the
 * output path from a save dialog or a new temp folder, and shows a settings dialog. It then saves
 * a copy of the model to a temp folder, builds a floor range from the level elevations, and
 * configures and runs the mapping manager. A failures handler is attached to the Revit application
 * before the settings dialog and detached on each return path after that point. The instance
 * fields carry the document, export mode and output path between these steps, so ExecuteLBIMExport
 * must set them before StartGJNodeEditSoftware reads the path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Events;
using System.Runtime.InteropServices;

namespace WeltaDor
{
    /// <summary>
    /// Each call to ExecuteLBIMExport overwrites the document, export mode and output path fields,
    /// so they always describe the most recent export on this instance.
    /// </summary>
    public class RVTRebarExportNdg
    {
        /// <summary>
        /// Export mode passed by the caller; after mapping it decides whether the node program is
        /// launched.
        /// </summary>
        private ELBIMExportStyle    m_eRENLEVOExportType;
        /// <summary>
        /// Output .rndg path, set either by ShowUIForUserSelected or to a temp path in open-node
        /// mode, then passed to RunAppDataMapping and embedded in the launch command line.
        /// </summary>
        private String              m_strLBIMDBFileName = String.Empty;
        /// <summary>The file the user chose in ShowUIForUserSelected.</summary>
        internal String ExportFileName { get { return m_strLBIMDBFileName; } }
        /// <summary>
        /// Active UI document, used for the selection and for picking objects.
        /// </summary>
        private UIDocument          m_document;
        /// <summary>
        /// Database document behind m_document, used to resolve ids, expand groups and run the
        /// rebar filter.
        /// </summary>
        private Document            m_rvtDoc;

        /// <summary>
        /// 显示方式
        /// </summary>
        private enum ShowCommands : int
        {
            /// <summary>
            /// The enum is marshalled as an int for ShellExecute's nShowCmd, so each value must
            /// equal the Win32 constant; aliases share a number, e.g. SW_MAXIMIZE and
            /// SW_SHOWMAXIMIZED are both 3.
            /// </summary>
            SW_HIDE                = 0,         //隐藏窗口并激活其他窗口。
            SW_SHOWNORMAL        = 1,          //显示并激活窗口。
            SW_NORMAL            = 1,        // 同 SW_SHOWNORMAL。
            SW_SHOWMINIMIZED    = 2,    //最小化窗口并激活。
            SW_SHOWMAXIMIZED    = 3,    //最大化窗口并激活。
            SW_MAXIMIZE            = 3,            // 同 SW_SHOWMAXIMIZED。
            SW_SHOWNOACTIVATE    = 4,     //以窗口最近一次的大小和状态显示窗口。此时活动窗口不变。
            SW_SHOW                = 5,         //激活窗口并以当前的大小和位置显示。
            SW_MINIMIZE            = 6,        //最小化窗口并激活下一个顶端窗口。
            SW_SHOWMINNOACTIVE    = 7,   //以窗口最近一次大小和状态来显示窗口。此时活动窗口不变。
            SW_SHOWNA            = 8,       //以窗口当前的状态显示窗口。此时活动窗口不变。
            SW_RESTORE            = 9,        //激活并恢复窗口。如果窗口最小化或最大化，则系统将其恢复为最初的大小和位置。
            SW_SHOWDEFAULT        = 10,   // 显示窗口
            SW_FORCEMINIMIZE    = 11,       //设置窗口的显示状态状态为最小化, 使窗口上相关应用程序执行最小化操作。
            SW_MAX                = 11,       // 同SW_FORCEMINIMIZE。
        }

        /// <summary>  
        /// 调用第三方exe，使用windows api shellexecute
        /// </summary>  
        [DllImport("shell32.dll")]
        private static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, ShowCommands nShowCmd);

        /// <summary>
        /// Reads one key of an INI section into the StringBuilder, up to nSize characters, and
        /// falls back to lpDefault when the key is absent; both calls here pass "" as default and
        /// 255 as size.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, int nSize, string lpFileName);


        /// <summary>
        /// 导出主接口
        /// </summary>
        /// <param name="cmdData"></param>
        /// <returns></returns>
        public Autodesk.Revit.UI.Result ExecuteLBIMExport(ExternalCommandData cmdData, 
            ELBIMExportStyle eType)
        {
            // The UI application gives both the active UI document and, further down, the
            // application whose FailuresProcessing event is used.
            Autodesk.Revit.UI.UIApplication uiApp = cmdData.Application;
            m_document = uiApp.ActiveUIDocument;
            m_rvtDoc = m_document.Document;

            // Stored so the launch decision after mapping uses the same mode.
            m_eRENLEVOExportType = eType;

            //选择导出构建
            ICollection<ElementId> colSelElementId = null;
            // Fills colSelElementId through ref; false covers a cancelled pick, an empty pick or a
            // selection made only of rebar, and the command returns Cancelled before any dialog or
            // save.
            bool bSelect = SelectExportElement(ref colSelElementId);
            if (!bSelect)
            {
                return Autodesk.Revit.UI.Result.Cancelled;
            }  
            
            //根据当前文档标题确定保存文件名。
            String strTitle = cmdData.Application.ActiveUIDocument.Document.Title;
            string strRYTSuffix = ".rvt";
            // Splits the extension off the title: "Tower.rvt" gives strTitle "Tower" and
            // strRYTSuffix ".rvt"; a title with no dot keeps the ".rvt" default, and the suffix is
            // reused for the temp copy's name.
            int nIndex = strTitle.LastIndexOf(".");
            if(nIndex != -1)
            {
                 strRYTSuffix = strTitle.Substring(nIndex, strTitle.Length - nIndex);
                 strTitle = strTitle.Remove(nIndex, strTitle.Length - nIndex);
            }
            
            // Every mode except open-node lets the user choose the output path; open-node writes
            // into a fresh temp folder with no dialog.
            if (eType != ELBIMExportStyle.Enum_OpenNode)
            {
                if (false == ShowUIForUserSelected(strTitle))
                    return Autodesk.Revit.UI.Result.Cancelled;
            }
           else
           {
                //创建Temp目录
                string strNdgTempPath = CreateTempPath();
                System.IO.Directory.CreateDirectory(strNdgTempPath);
                // For example %TEMP%\<new guid>\Tower.rndg.
                m_strLBIMDBFileName = System.IO.Path.Combine(strNdgTempPath, strTitle + ".rndg");
            }
           
            //创建导出核心功能对象
            RVTMapping.IAppDataMappingMgr pMapMgr = new RVTMapping.CAppDataMappingMgr();
            if (pMapMgr == null)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            //错误处理
            cmdData.Application.Application.FailuresProcessing += new EventHandler<Autodesk.Revit.DB.Events.FailuresProcessingEventArgs>(Application_FailuresProcessing);

            //显示导出设置界面
            ExportUI _ExportSettingDlg = new ExportUI(m_rvtDoc,true);
            if (DialogResult.OK != _ExportSettingDlg.ShowDialog())
            {
                // A new delegate over the same instance method compares equal to the one added, so
                // -= removes the registration.
                cmdData.Application.Application.FailuresProcessing -= new EventHandler<Autodesk.Revit.DB.Events.FailuresProcessingEventArgs>(Application_FailuresProcessing);
                return Autodesk.Revit.UI.Result.Cancelled;
            }

            
            string strSavePath = "";
            string strSaveTitle = strTitle;
            // CreateTempPath makes a new GUID each call, so this folder is separate from the one
            // made for the .rndg in open-node mode.
            string strTempPath = CreateTempPath();
            // A second dot is also cut: title "A.B.rvt" becomes strTitle "A.B" above and
            // strSaveTitle "A" here, so the copy is "A+LBTrans_Revit.rvt".
            int nPointPos = strSaveTitle.LastIndexOf(".");
            if(nPointPos != -1)
            {
                strSaveTitle = strSaveTitle.Remove(nPointPos, strSaveTitle.Length - nPointPos);
            }
            System.IO.Directory.CreateDirectory(strTempPath);
            strSavePath = System.IO.Path.Combine(strTempPath, strSaveTitle + "+LBTrans_Revit" + strRYTSuffix);
            

            Autodesk.Revit.DB.SaveAsOptions option = new Autodesk.Revit.DB.SaveAsOptions();
            option.OverwriteExistingFile = true;
            // Read before the first SaveAs, which re-points the document at the copy; an empty
            // path means the model has no file of its own.
            string strOwnPath = cmdData.Application.ActiveUIDocument.Document.PathName;
            // SaveAs writes the model to a separate GUID folder under %TEMP% before the mapping
            // runs. The file name gets a "+LBTrans_Revit" suffix, for example
            // "Tower+LBTrans_Revit.rvt", and OverwriteExistingFile replaces any file with that
            // name. A document that has its own file is then saved back to it, so the user's
            // later saves go there and not to the copy.
            cmdData.Application.ActiveUIDocument.Document.SaveAs(strSavePath, option);
            if (!string.IsNullOrEmpty(strOwnPath))
            {
                cmdData.Application.ActiveUIDocument.Document.SaveAs(strOwnPath, option);
            }

            #region Revit信息准备
            //图元详细度
            double nARCDetLevel = 0;
            // The dialog returns text; "0.8" gives 0.8, while any unparsable text gives 0.50.
            if (!double.TryParse(_ExportSettingDlg.GetGeometryDetailLevel(), out nARCDetLevel))
                nARCDetLevel = 0.50;

            // The MEP detail level stays 0 and dicMep stays empty, so only the architectural type
            // map carries element types into the mapping.
            double nMepDetLevel = 0;

            //建筑专业构件类型
            System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RVTMapping.sRvtConvertInfo>>
                dicArc = _ExportSettingDlg.GetARCSelectedMap();

            System.Collections.Generic.Dictionary<int, string> dicMep
                = new System.Collections.Generic.Dictionary<int, string>();

            //revit标高信息
            System.Collections.Generic.List<double> listRevitLeve
                  = pMapMgr.GetLevelElevation(cmdData.Application);

            // GetFlrInfo sorts listRevitLeve in place and returns one floor keyed 1.
            System.Collections.Generic.Dictionary<int, KeyValuePair<double, double>>
                dicFlr = GetFlrInfo(listRevitLeve);
            if (dicFlr.Count == 0)
            {
                // On this return the dialog is closed and the failures handler detached before
                // Failed.
                _ExportSettingDlg.Close();
                cmdData.Application.Application.FailuresProcessing -= new EventHandler<Autodesk.Revit.DB.Events.FailuresProcessingEventArgs>(Application_FailuresProcessing);
                return Autodesk.Revit.UI.Result.Failed;
            }

            // Passed as the base height together with the floor map in SetRVTFloorInfo.
            double nRevitBaseDwgHeight = 0.0;
            #endregion

            _ExportSettingDlg.Close();

            bool bRefinged = false;
            // Every setter runs before RunAppDataMapping, which reads them and writes the file at
            // m_strLBIMDBFileName; its bool result is the success flag.
            pMapMgr.SetExportFileType("RNDG");
            pMapMgr.SetSelectedElementId(colSelElementId);
            pMapMgr.SetARCDetailLevel(nARCDetLevel);
            pMapMgr.SetMEPDetailLevel(nMepDetLevel);
            pMapMgr.SetARCElementTypeEx(dicArc);
            pMapMgr.SetMEPElementType(dicMep);
            pMapMgr.SetRVTFloorInfo(nRevitBaseDwgHeight, dicFlr);
            pMapMgr.SetARCMatchField(_ExportSettingDlg.GetCompTypeArc());
            pMapMgr.SetOptimizeState(_ExportSettingDlg.GetGraphOptimizeState());
            bRefinged = pMapMgr.RunAppDataMapping(cmdData.Application, m_strLBIMDBFileName);
            // Detached once the mapping has run, whether it succeeded or not.
            cmdData.Application.Application.FailuresProcessing -= new EventHandler<Autodesk.Revit.DB.Events.FailuresProcessingEventArgs>(Application_FailuresProcessing);

            // Released on both the success and failure paths.
            pMapMgr.FreeMyself();

            // The launch runs only after a successful mapping in open-node mode, and its result
            // replaces the flag, so a failed launch turns the command into Failed.
            if (bRefinged == true && m_eRENLEVOExportType == ELBIMExportStyle.Enum_OpenNode)
            {
                //启动节点软件
                bRefinged = StartGJNodeEditSoftware();
            }

            if (!bRefinged)
                return Autodesk.Revit.UI.Result.Failed;

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// 显示界面让用户选择数据交换文件路径
        /// </summary>
        /// <returns></returns>
        internal bool ShowUIForUserSelected(string strTitle, string strFilter = "Revit RENLEVO files (*.rndg)|*.rndg")
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = strFilter;
            // The default extension is taken from the filter string.
            saveFileDialog.DefaultExt = System.IO.Path.GetExtension(strFilter);
            saveFileDialog.Title = "保存NDG文件路径";
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            // Preset to the title without its extension.
            saveFileDialog.FileName = strTitle;
            saveFileDialog.CreatePrompt = false;
            // The dialog asks before replacing an existing file.
            saveFileDialog.OverwritePrompt = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // On OK the chosen path becomes the output path; on cancel the field is left as it
                // was and false is returned.
                m_strLBIMDBFileName = saveFileDialog.FileName;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 启动节点编辑软件
        /// </summary>
        /// <returns></returns>
        private bool StartGJNodeEditSoftware()
        {
            string strGJNodeFileName = "鲁班节点.exe";
            string strGUID = GetLBGraphEditorSetUpGUID();

            //Revit钢结构特有指令
            string strRevitImportIDStr = "/cmd \"APP_FILE_CmdImportRevitRENLEVOSteel#" + m_strLBIMDBFileName + "\"";
            Microsoft.Win32.RegistryKey FarmDir = Microsoft.Win32.Registry.LocalMachine;
            // The installed program is found through its Windows uninstall entry under WOW6432Node
            // in LocalMachine, keyed by the GUID.
            string install_Key = "SOFTWARE\\\\WOW6432Node\\\\Microsoft\\\\Windows\\\\CurrentVersion\\\\Uninstall\\\\";
            install_Key += strGUID;
            // Read before the registry check so both "please install" messages can show the
            // required range.
            string strNodeVersionRange = GetNodeVersionRange();
            Microsoft.Win32.RegistryKey key = FarmDir.OpenSubKey(install_Key);
            if (key != null)
            {
                // The install folder from the uninstall entry gets a backslash appended before the
                // INI and exe names are joined to it.
                string strInstallPath = key.GetValue("InstallLocation").ToString();
                strInstallPath.TrimEnd(new char[] { '\\' });
                strInstallPath += "\\";

                string strNodeIni = strInstallPath + "LbUpdateInfo.ini";
                string strNodeExe = strInstallPath + strGJNodeFileName;
                // Without the update INI the launch fails with no message.
                if (!System.IO.File.Exists(strNodeIni))
                    return false;

                System.Text.StringBuilder temp = new System.Text.StringBuilder(255);
                // Reads CurVersion from the [Version] section; a missing key yields "".
                GetPrivateProfileString("Version", "CurVersion", "", temp, 255, strNodeIni);
                if (false == IsNodeVersionMatched(temp.ToString(), strNodeVersionRange))
                {
                    TaskDialog.Show("Revit", "请安装鲁班节点软件" + strNodeVersionRange + "版本！");
                    return false;
                }
                
                // ShellExecute opens the exe maximized with the import argument; its return value
                // is not checked, so true means the launch was requested.
                if (System.IO.File.Exists(strNodeExe))
                {
                    ShellExecute(IntPtr.Zero, "open", strNodeExe, strRevitImportIDStr, null, ShowCommands.SW_SHOWMAXIMIZED);
                    return true;
                }
            }
            else
            {
                TaskDialog.Show("Revit", "请安装鲁班节点软件" + strNodeVersionRange + "版本!");
                return false;
            }

            // Reached when the version matched but the exe is missing; no message is shown.
            return false;
        }

        /// <summary>
        /// 节点编辑器安装GUID
        /// </summary>
        /// <returns></returns>
        private string GetLBGraphEditorSetUpGUID()
        {
            // Fixed GUID naming the uninstall registry entry of the node program.
            return "{4E0F1136-A93F-4EC1-8FE3-5275EFD959FA}";
        }

        /// <summary>
        /// 自定义错误处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_FailuresProcessing(object sender, Autodesk.Revit.DB.Events.FailuresProcessingEventArgs e)
        {
            // Runs for each failure processing pass while the handler is attached.
            FailuresAccessor failuresAccessor = e.GetFailuresAccessor();
            IList<FailureMessageAccessor> lstFailureMessages = failuresAccessor.GetFailureMessages();
            if (lstFailureMessages.Count == 0)
            {
                // With no messages, Revit continues with its normal processing.
                e.SetProcessingResult(FailureProcessingResult.Continue);
                return;
            }
            
            foreach (FailureMessageAccessor failureMessageAccessor in lstFailureMessages)
            {
                FailureSeverity eSeverity = failureMessageAccessor.GetSeverity();

                // Errors with a resolution are resolved; errors without one are left in place.
                if (FailureSeverity.Error == eSeverity)
                {
                    if (failureMessageAccessor.HasResolutions())
                    {
                        failuresAccessor.ResolveFailure(failureMessageAccessor);
                    }
                }
                else if (FailureSeverity.Warning == eSeverity)
                {
                    // Warnings are deleted so they do not reach the user.
                    failuresAccessor.DeleteWarning(failureMessageAccessor);
                }
            }
            // After any messages were handled, Revit is asked to proceed with the commit.
            e.SetProcessingResult(FailureProcessingResult.ProceedWithCommit);
        }

        /// <summary>
        /// 选择要操作的元素
        /// </summary>
        /// <param name="colSelElementId"></param>
        /// <returns></returns>
        private bool SelectExportElement(ref ICollection<ElementId> colSelElementId)
        {
            // 获取选中构件的Id以及从主体构件类型过滤器获取对应的Id
            Autodesk.Revit.UI.Selection.Selection sel = m_document.Selection;
            // A non-empty current selection is used as is, with no picking.
            colSelElementId = sel.GetElementIds();
            int referencesCountAndId = colSelElementId.Count;

            // 选中构件数为0，切换为 Object Pick 方式
            if (referencesCountAndId == 0)
            {
                // PickObjects runs inside this transaction, and the finally block commits it on
                // the picked, cancelled and failed paths.
                Transaction t = new Transaction(m_rvtDoc, "Pick Object");

                try
                {
                    t.Start();
                    // Pressing Esc throws OperationCanceledException, which maps to false.
                    IList<Reference> refers = m_document.Selection.PickObjects(ObjectType.Element, "请选择需要导出鲁班节点的构件. 按ESC取消");
                    if (refers != null)
                    {
                        foreach (var refer in refers)
                        {
                            // Null references and invalid ids are skipped.
                            if (refer != null && refer.ElementId != ElementId.InvalidElementId)
                            {
                                Element ele = m_rvtDoc.GetElement(refer);
                                colSelElementId.Add(ele.Id);
                            }
                        }
                    }
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    t.Commit();
                }


                // Recounted after picking; an empty pick shows a message and returns false.
                referencesCountAndId = colSelElementId.Count;
                if (referencesCountAndId == 0)
                {
                    TaskDialog.Show("Revit", "请选择所需要导出构件！");
                    return false;
                }
            }

            // Each element goes through UndoModelGroup, which replaces a group with its non-group
            // members, nested groups included.
            IList<ElementId> colUnGroudElementId = new List<ElementId>();
            foreach (var eleId in colSelElementId)
            {
                Element eleAdd = m_rvtDoc.GetElement(eleId);
                UndoModelGroup(eleAdd, colUnGroudElementId);
            }

            // The caller's collection, passed by ref, is cleared and refilled, so it ends up
            // holding the expanded ids; an id found both selected and inside a selected group
            // appears twice.
            colSelElementId.Clear();
            foreach (var eleId in colUnGroudElementId)
            {
                colSelElementId.Add(eleId);
            }
            referencesCountAndId = colSelElementId.Count;

            //获取钢筋类别的构件数量
            ElementCategoryFilter categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_Rebar);
            // The count comes from the expanded list, as does referencesCountAndId, so both
            // counts describe the same elements.
            int referencesCountAndType = new FilteredElementCollector(m_rvtDoc, colSelElementId)
                                        .WherePasses(categoryFilter)
                                        .WhereElementIsNotElementType()
                                        .ToElements().Count;

            // Equal counts mean every expanded element is rebar: 3 rebars plus 1 beam gives 4
            // against 3 and passes, while 3 rebars alone gives 3 against 3 and is rejected.
            if (referencesCountAndId == referencesCountAndType)
            {
                TaskDialog.Show("Revit", "未选中主体构件，请重新选择！");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the element's id, or for a group the ids of its non-group members, recursing once
        /// per nesting level; a null element adds nothing.
        /// </summary>
        private void UndoModelGroup(Element ele, IList<ElementId> colSelElementId)
        {
            if (ele == null)
                return;

            Group pGroup = ele as Group;
            if (pGroup != null)
            {
                foreach (var eleId in pGroup.GetMemberIds())
                {
                    Element eleSub = m_rvtDoc.GetElement(eleId);
                    Group pSubGroup = eleSub as Group;
                    if (pSubGroup != null)
                    {
                        UndoModelGroup(eleSub, colSelElementId);
                    }
                    else
                    {
                        colSelElementId.Add(eleSub.Id);
                    }
                }
            }
            else
            {
                colSelElementId.Add(ele.Id);
            }
        }

        /// <summary>
        /// 创建临时目录
        /// </summary>
        /// <returns></returns>
        private string CreateTempPath()
        {
            // Returns a path under the user temp folder named by a new GUID; the folder is not
            // created here, so callers call Directory.CreateDirectory.
            string strDataExchangeDir = System.IO.Path.GetTempPath();
            Guid guid;
            guid = Guid.NewGuid();
            string strGuid = guid.ToString();
            return System.IO.Path.Combine(strDataExchangeDir, strGuid);
        }

        internal System.Collections.Generic.Dictionary<int, KeyValuePair<double, double>>
            GetFlrInfo(System.Collections.Generic.List<double> listRevitLeve)
        {

            // Always returns exactly one entry, key 1.
            System.Collections.Generic.Dictionary<int, KeyValuePair<double, double>> dicRet
                = new System.Collections.Generic.Dictionary<int, KeyValuePair<double, double>>();

            int nLevel = listRevitLeve.Count;
            if (nLevel > 1)
            {
                // Sorts the caller's list in place; levels [9, 0, 3] become [0, 3, 9] and floor 1
                // spans (0, 9), lowest to highest elevation.
                listRevitLeve.Sort();
                //底层层高
                KeyValuePair<double, double> kvpFirst
                    = new KeyValuePair<double, double>(listRevitLeve[0], listRevitLeve[nLevel - 1]);
                dicRet.Add(1, kvpFirst);
            }
            else
            {
                // With zero or one level, floor 1 spans (0, 3000).
                KeyValuePair<double, double> kvpFirst
                    = new KeyValuePair<double, double>(0, 3000);
                dicRet.Add(1, kvpFirst);
            }

            return dicRet;
        }

        /// <summary>
        /// 判断节点当前版本是否匹配
        /// </summary>
        /// <param name="strNodeVersion"></param>
        /// <param name="strVerRange"></param>
        /// <returns></returns>
        private bool IsNodeVersionMatched(string strNodeVersion,string strVerRange)
        {
            // Versions are dot-separated integers; the range is "min" or "min~max", e.g.
            // "2.2.0~2.5.0".
            string[] strVersion = strNodeVersion.Split(new char[] { '.' });
            
            // A null range, as GetNodeVersionRange returns when its INI is missing, counts as no
            // match.
            if (strVerRange == null)
                return false;
            string[] strRanges = strVerRange.Split(new char[] { '~' });
            int nRangeSize = strRanges.Length;
            // A range with more than one '~' is rejected.
            if (nRangeSize != 1 && nRangeSize != 2)
                return false;

            string[] strVersionMin = strRanges[0].Split(new char[] { '.' });
            // Parts are compared left to right and the first differing part decides; "2.3.1"
            // against min "2.2.0" stops at 3 > 2. A bound with a different part count is not
            // checked, and a non-numeric part throws FormatException from Convert.ToInt32.
            if (strVersion.Length == strVersionMin.Length)
            {
                for (int i = 0; i < strVersion.Length; i++)
                {
                    if(Convert.ToInt32(strVersion[i]) < Convert.ToInt32(strVersionMin[i]))
                    {
                        return false;
                    }
                    if (Convert.ToInt32(strVersion[i]) > Convert.ToInt32(strVersionMin[i]))
                        break;
                }
            }
            
            // Upper bound is inclusive: "2.5.0" passes max "2.5.0", while "2.6.0" fails on 6 > 5.
            if (2 == strRanges.Length)
            {
                string[] strVersionMax = strRanges[1].Split(new char[] { '.' });
                if (strVersion.Length == strVersionMax.Length)
                {
                    for (int i = 0; i < strVersion.Length; i++)
                    {
                        if (Convert.ToInt32(strVersion[i]) > Convert.ToInt32(strVersionMax[i]))
                        {
                            return false;
                        }
                        if (Convert.ToInt32(strVersion[i]) < Convert.ToInt32(strVersionMax[i]))
                            break;
                    }
                }
            }
            
            return true;
        }

        /// <summary>
        /// Path of the version range INI, computed on the first call and kept for later calls.
        /// </summary>
        string m_strVersionRangeConfigPath = String.Empty;
        private string GetNodeVersionRange()
        {
            //获取dll的路径
            string strVersionRangeConfig = null;
            // When the field is still empty, the folder comes from the location of this assembly.
            if (string.IsNullOrEmpty(m_strVersionRangeConfigPath))
            {
                strVersionRangeConfig = System.Reflection.Assembly.GetExecutingAssembly().Location;
                int nIndex = strVersionRangeConfig.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                if (nIndex != -1)
                {
                    strVersionRangeConfig = System.IO.Path.GetDirectoryName(strVersionRangeConfig);
                }
                else
                {
                    return null;
                }
            }

            strVersionRangeConfig.TrimEnd(new char[] { '\\' });
            // The INI sits one folder above the assembly's folder, e.g.
            // C:\Addins\WeltaDor\WeltaDor.dll leads to C:\Addins\WeltaDor\..\LBNodeVersion.ini.
            m_strVersionRangeConfigPath = System.IO.Path.Combine(strVersionRangeConfig, "..", "LBNodeVersion.ini");

            if (!System.IO.File.Exists(m_strVersionRangeConfigPath))
            {
                return null;
            }
            System.Text.StringBuilder temp = new System.Text.StringBuilder(255);
            // Reads VersionRange from the [Version] section, yielding "" when the key is absent.
            GetPrivateProfileString("Version", "VersionRange", "", temp, 255, m_strVersionRangeConfigPath);
            
            return temp.ToString();
        }
    }
}
