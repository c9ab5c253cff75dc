/*
 * Prepares a Revit model for data mapping and runs the geometry export. InitData must pass first:
 * it accepts only a saved project document whose active view is 3D, saves pending edits, then has
 * CRVTDataManager load the model. The Set methods hand user options to separate singleton managers
 * and keep nothing here. The protected helpers reach the active document through m_pRvtUIApp:
 * Adjust3DView unhides the view and sets Fine detail in one transaction, CopyBillFile copies a
 * .lbwt file from beside the model into the data path, and ExportContext walks the view with a
 * CustomExporter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DorneRa;
using NativeLayouts;
using RVTMappingPDS.UtilityTool;

namespace RVTMappingPDS
{
    public partial class CAppDataMappingExtMgr
    {
        /// <summary>
        /// Source of the active document and view for Adjust3DView, CopyBillFile and ExportContext;
        /// the constructor sets it to null, so it must be assigned before any of them is called.
        /// </summary>
        private Autodesk.Revit.UI.UIApplication m_pRvtUIApp;

        /// <summary>
        /// 构造函数.
        /// </summary>
        public CAppDataMappingExtMgr()
        {
            m_pRvtUIApp = null;
            // g_pProgressBar is static, so each new manager overwrites the value stored by an
            // earlier one.
            UnsafeModuleExport.g_pProgressBar = CLBIMProgressBar.tyc();
        }

        /// <summary>
        /// 获取标高导出标志.
        /// </summary>
        public virtual IList<stFloorExportFlag> GetFloorExportFlag()
        {
            // 过滤需要导出标志.
            return CRVTDataManager.GetInstancePtr().GetFloorExportFlag();
        }

        /// <summary>
        /// 初始化数据接口.
        /// </summary>
        public virtual bool InitData(UIApplication pRvtUIApp)
        {
            // 1.检查文档.
            if (null != pRvtUIApp.ActiveUIDocument && null != pRvtUIApp.ActiveUIDocument.Document)
            {
                var pDoc = pRvtUIApp.ActiveUIDocument.Document;
                // Checks run in a fixed order: family document, then unsaved project, then a
                // non-3D active view. Each failure shows its own dialog and returns false.
                if (pDoc.IsFamilyDocument)
                {
                    using TaskDialog pDlg = new TaskDialog("Revit");
                    TaskDialog.Show("Revit", "不能在族文档工程中执行当前操作！");
                    return false;
                }
                else
                {
                    if (string.IsNullOrEmpty(pDoc.PathName))
                    {
                        using TaskDialog pDlg = new TaskDialog("Revit");
                        TaskDialog.Show("Revit", "请保存当前工程后执行操作！");
                        return false;
                    }
                    else
                    {
                        // Pending edits are saved before loading unless the file is read-only; in
                        // that case the model is loaded with its unsaved state.
                        if (pDoc.IsModified && !pDoc.IsReadOnlyFile)
                        {
                            pDoc.Save();
                        }

                        // 1.检查视图是否为“整体三维视图”.
                        View pView = pRvtUIApp.ActiveUIDocument.ActiveView;
                        // Any 3D view passes this test, not only the default one the message
                        // names. Model data is loaded only after every earlier check has passed.
                        if (null != pView && ViewType.ThreeD == pView.ViewType)
                        {
                            CRVTDataManager.GetInstancePtr().InitRVTModelData(pRvtUIApp);
                            return true;
                        }
                        else
                        {
                            using TaskDialog pDlg = new TaskDialog("Revit");
                            TaskDialog.Show("Revit", "请在整体三维视图模式下执行操作！");
                            return false;
                        }
                    }
                }
            }

            // Reached when there is no active UI document or document; no dialog is shown in that
            // case.
            return false;
        }

        /// <summary>
        /// 释放自身.
        /// </summary>
        public virtual void FreeMyself() => Dispose();

        /// <summary>
        /// 设置导出参数.
        /// </summary>
        /// <param name="bOpt">false表示变化大，true表示变化小.</param>
        public virtual void SetExportOption(bool bCivil, bool bLevel, bool bPart, bool bMat, bool bOpt)
        {
            // bCivil goes to both CFloorMgr and CivilPartMgr. These singletons hold the settings,
            // not this object.
            CFloorMgr.GetInstance().SetExportOption(bCivil, bLevel);
            CLBIMDataManager.GetInstancePtr().SetPartMode(bPart);
            CLbgManager.GetInstancePtr().SetExportMaterial(bMat);
            CLbgManager.GetInstancePtr().SetOptimizedGraph(bOpt);
            CivilPartMgr.GetInstancePtr().SetExportOption(bCivil);
        }

        /// <summary>
        /// 设置标高排序方向.
        /// </summary>
        public virtual void SetFloorOrder(List<string> listFloorOrders) => CFloorMgr.GetInstance().SetFloorOrder(listFloorOrders);

        /// <summary>
        /// 设置导出构件父级信息.
        /// </summary>
        public virtual void SetExportPartState(Dictionary<string, bool> exportParts) => CivilPartMgr.GetInstancePtr().SetExportPartState(exportParts);

        /// <summary>
        /// 设置土建构件映射信息.
        /// </summary>
        public virtual void SetMappedPartInfo(List<RVTCategoryMappedData> mappedPartList) => CivilPartMgr.GetInstancePtr().SetMappedPartInfo(mappedPartList);

        /// <summary>
        /// 检查可见性.
        /// </summary>
        protected void CheckVisibility(Document pDoc, View pView)
        {
            // Called inside the transaction that Adjust3DView opens, because each of these
            // assignments changes the view.
            if (pView.AreModelCategoriesHidden)
            {
                pView.AreModelCategoriesHidden = false;
            }

            if (pView.AreImportCategoriesHidden)
            {
                pView.AreImportCategoriesHidden = false;
            }

            // Cropping is guarded on its own, so a view that refuses the change still reaches
            // reveal-hidden mode. View templates and views without a crop box are left alone, and
            // any error text is dropped.
            try
            {
                if (null != pView.CropBox)
                {
                    if (!pView.IsTemplate)
                    {
                        if (pView.CropBoxVisible)
                        {
                            pView.CropBoxVisible = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }

            try
            {
                // 显示隐藏图元.
                pView.EnableRevealHiddenMode();
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
        }

        /// <summary>
        /// 检查类别可见性.
        /// </summary>
        protected void CheckCategoryVisibility(Category pCate, View pView)
        {
            // Categories whose visibility this view cannot control are skipped, together with all
            // their subcategories.
            if (null != pCate && pCate.get_AllowsVisibilityControl(pView))
            {
                // Model categories and annotation or analytical categories are both made visible
                // here when hidden.
                if (CategoryType.Annotation != pCate.CategoryType && CategoryType.AnalyticalModel != pCate.CategoryType)
                {
                    if (pView.GetCategoryHidden(pCate.Id))
                    {
                        pView.SetCategoryHidden(pCate.Id, false);
                    }
                }
                else
                {
                    if (pView.GetCategoryHidden(pCate.Id))
                    {
                        pView.SetCategoryHidden(pCate.Id, false);
                    }
                }

                // 类别子类.
                CategoryNameMap pSubCates = pCate.SubCategories;
                if (null != pSubCates)
                {
                    // Subcategories are handled by recursion with the same view, so nested levels
                    // are unhidden depth-first. The MoveNext before the loop makes an empty map do
                    // nothing.
                    CategoryNameMapIterator pIter = pSubCates.ForwardIterator();
                    if (null != pIter)
                    {
                        pIter.Reset();
                        if (pIter.MoveNext())
                        {
                            do
                            {
                                if (pIter.Current is Category pCurCate)
                                {
                                    CheckCategoryVisibility(pCurCate, pView);
                                }
                            }
                            while (pIter.MoveNext());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 调整当前三维视图.
        /// </summary>
        protected bool Adjust3DView()
        {
            // Declared outside the try so that the catch can roll back a transaction that started
            // but failed before commit.
            Transaction pTran = null;
            View pActiveView = m_pRvtUIApp.ActiveUIDocument.ActiveView;
            try
            {
                pTran = new Transaction(m_pRvtUIApp.ActiveUIDocument.Document, "Chenge_Active_3dview_DetailLevel");
                pTran.Start();

                CheckVisibility(m_pRvtUIApp.ActiveUIDocument.Document, pActiveView);

                // Detail level is raised to Fine only when the view has one, is not already Fine
                // and allows the change; otherwise only the visibility edits are committed.
                if (pActiveView.HasDetailLevel() 
                    && ViewDetailLevel.Fine != pActiveView.DetailLevel)
                {
                    if (pActiveView.CanModifyDetailLevel())
                    {
                        pActiveView.DetailLevel = ViewDetailLevel.Fine;
                    }
                }
                pTran.Commit();
                pTran.Dispose();
            }
            catch (Exception ex)
            {
                // Any exception, whether from visibility, detail level or commit, undoes all view
                // changes and returns false with a dialog asking the user to set Fine detail.
                if (null != pTran)
                {
                    pTran.RollBack();
                    pTran.Dispose();
                }
                using TaskDialog pDlg = new TaskDialog("Revit");
                TaskDialog.Show("Revit", "请调整当前三维视图的详细程度为“精细”模式！");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 复制清单配置文件.
        /// </summary>
        protected unsafe void CopyBillFile(NativeLbimString* strDataPath)
        {
            string strFilePath = m_pRvtUIApp.ActiveUIDocument.Document.PathName;
            // Nothing is copied unless CRevitSetBillMgr holds at least one set bill entry.
            if (CRevitSetBillMgr.GetInstancePtr().GetSetBillDataCount() > 0)
            {
                // The base name is appended straight to this string, so the data path needs a
                // trailing separator for the copy to land inside that folder.
                string targetFile = CCommonTools.LBIMStringToString(strDataPath);
                int suffixIndex = strFilePath.LastIndexOf(".");
                // A path without a dot gives -1 and skips the copy, as does a dot in first
                // position.
                if (suffixIndex > 0)
                {
                    var strFileName = strFilePath.Substring(0, suffixIndex);
                    // The name lies between the last directory separator and the dot; for "C:\\p\\m.rvt",
                    // pos = 4 and suffixIndex = 6, which gives "m".
                    int pos = strFilePath.LastIndexOf(Path.DirectorySeparatorChar);
                    if (null != strFileName && pos > 0)
                    {
                        var fileName = strFileName.Substring(pos + 1, suffixIndex - pos - 1);
                        // The .lbwt file is looked for beside the model under the same base name.
                        // An existing file at the target is overwritten.
                        if (File.Exists(strFileName + ".lbwt"))
                        {
                            File.Copy(strFileName + ".lbwt", targetFile + fileName + ".lbwt", true);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 导出几何信息.
        /// </summary>
        protected void ExportContext()
        {
            CMappingExportContext pCtx = new CMappingExportContext();
            View pActiveView = m_pRvtUIApp.ActiveUIDocument.ActiveView;

            var exporter = new CustomExporter(m_pRvtUIApp.ActiveUIDocument.Document, pCtx);
            exporter.IncludeGeometricObjects = true;
            exporter.ShouldStopOnError = false; //不报错
            try
            {
                // A non-3D active view becomes null through the as cast. Errors from Export are
                // logged and not rethrown, so the caller cannot tell a failed export from a
                // finished one.
                exporter.Export(pActiveView as View3D);
            }
            catch (Exception ex)
            {
                DataMappedLog.GetInstance().LogMessage(ex.ToString());
            }
        }
    }
}
