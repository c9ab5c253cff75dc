using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using ImportHoles;

namespace ExternalAppCmd
{
    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class CutComponentDataCmd : IExternalCommand
    {
        #region 继承接口实现
        /// <summary>
        /// Opens the modeless cutting form; the cut itself runs later, when Revit handles the
        /// external event that the form's buttons raise.
        /// </summary>
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            return TalsaRo.CutComponentManager.Instance.ExecutingCutComponents(cmdData.Application) ? Result.Succeeded : Result.Failed;
        }

        #endregion
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class ImportHoleDataCmd : IExternalCommand
    {
        #region 继承接口实现
        /// <summary>
        /// Runs the chain the ImportHoles helpers define: both void families are made ready (taken
        /// from the document or loaded from the add-in folder) inside one transaction group, with
        /// a progress bar and a log line per step. No source of hole records exists in the code, so
        /// no hole is placed.
        /// </summary>
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // With no open model there is nothing to load the families into.
            if (null == cmdData.Application.ActiveUIDocument || null == cmdData.Application.ActiveUIDocument.Document)
            {
                return Result.Failed;
            }
            CRevitDataMgr dataMgr = CRevitDataMgr.GetInstance();
            dataMgr.InitData(cmdData.Application);

            CRevitLog.getInstance.NewTempLog();
            ImportHoles.CScrollBarMgr.GetInstance().StartScrollBar("正在进行孔洞数据导入......");
            dataMgr.StartTransactionGroup();

            EHoleType[] holeTypes = { EHoleType.eCircleHole, EHoleType.eSquare };
            int nReady = 0;
            for (int i = 0; i < holeTypes.Length; i++)
            {
                if (!ImportHoles.CScrollBarMgr.GetInstance().SetProcessValue((1.0 * i) / holeTypes.Length))
                {
                    dataMgr.RollBackTransactionGroup();
                    CRevitLog.getInstance.WriteLogFile("孔洞数据导入已终止\r\n");
                    return Result.Cancelled;
                }

                FamilySymbol symbol = dataMgr.GetCutVoidSymbol(holeTypes[i]);
                if (null == symbol && dataMgr.LoadCutVoidSymbol(holeTypes[i]))
                {
                    symbol = dataMgr.GetCutVoidSymbol(holeTypes[i]);
                }
                nReady += null == symbol ? 0 : 1;
                CRevitLog.getInstance.WriteLogFile((null == symbol ? "空心体族加载失败：" + holeTypes[i] : "空心体族已就绪：" + symbol.FamilyName) + "\r\n");
            }

            dataMgr.CommitTransactionGroup();
            ImportHoles.CScrollBarMgr.GetInstance().SetProcessValue(1.0);
            ImportHoles.CScrollBarMgr.GetInstance().CloseScrollBar();
            CRevitLog.getInstance.OpenLog();
            return 0 == nReady ? Result.Failed : Result.Succeeded;
        }

        #endregion
    }
}
